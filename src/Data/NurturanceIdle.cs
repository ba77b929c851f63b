namespace Fenratro.Data
{
    /// <summary>
    /// The idle poses of the nurturance screen, Ni0001 to Ni0003.
    /// </summary>
    public class NurturanceIdle
    {
        private const int Count = 3;

        public static string Random()
        {
            return string.Format("Ni{0:0000}", UnityEngine.Random.Range(1, Count + 1));
        }
    }
}
