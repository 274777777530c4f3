/*
 * A mutable int paired with a float weight, for use as a weighted list item.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public class WeightedInteger : IWeightedItem<int>
    {
        public int Item { get; set; }
        public float Weight { get; set; }
    }
}
