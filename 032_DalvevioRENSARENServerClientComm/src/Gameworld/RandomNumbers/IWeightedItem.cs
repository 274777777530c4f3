/*
 * Pairs an item with a float weight, as consumed by weighted random selection.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers
{
    public interface IWeightedItem<T>
    {
        T Item { get; }

        float Weight { get; }
    }
}
