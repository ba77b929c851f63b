namespace Fenratro.Data
{
    public class TraitData : TableData<Trait>
    {
        public TraitData(string id)
        {
        }
    }
}
