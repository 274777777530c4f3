/*
 * Immutable pairing of an item with a float weight.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers
{
    public sealed class WeightedItem<T>
    {
        #region Properties

        public T Item { get; private set; }
        /// <summary>
        /// Any float is accepted without checks, including zero or negative values.
        /// </summary>
        public float Weight { get; private set; }

        #endregion

        public WeightedItem(T item, float weight)
        {
            Weight = weight;
            Item = item;
        }
    }
}
