/*
 * An immutable item with its float weight, both fixed at construction.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public sealed class WeightedItem<T> : IWeightedItem<T>
    {
        public WeightedItem(T item, float weight)
        {
            Weight = weight;
            Item = item;
        }

        public T Item { get; private set; }

        public float Weight { get; private set; }

        /// <summary>
        /// For example, weight 2.5 with item 7 gives "weight: 2.5 item: 7".
        /// </summary>
        public override string ToString()
        {
            return string.Format("weight: {0} item: {1}", Weight, Item);
        }
    }
}
