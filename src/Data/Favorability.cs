/*
 * A favorability table row that holds a text description after its Id.
 */
using FileHelpers;

namespace Fenratro.Data
{
    public class Favorability : Item
    {
        [DisplayName("描述")]
        [FieldOrder(10)]
        public string Description { get; set; }
    }
}
