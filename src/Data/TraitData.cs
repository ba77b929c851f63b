/*
 * A Trait table entry, made either empty or with its Id set.
 */
namespace Fenratro.Data
{
    public class TraitData : TableData<Trait>
    {
        public TraitData()
        {
        }

        public TraitData(string id)
        {
            Id = id;
        }
    }
}
