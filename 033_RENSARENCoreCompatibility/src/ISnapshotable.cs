/*
 * Captures an object's state as a T and restores it from one.
 */
namespace RENSAREN.Core.Compatibility
{
    public interface ISnapshotable<T>
    {
        T GetSnapshot();

        void ApplySnapshot(T snapshot);
    }
}
