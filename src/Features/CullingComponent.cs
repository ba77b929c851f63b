namespace Fenratro.Features
{
    /// <summary>
    /// Marks an entity whose model the culling manager shows only within Distance of the player.
    /// </summary>
    public class CullingComponent
    {
        public float Distance { get; set; } = 40f;
    }
}
