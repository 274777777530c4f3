/*
 * Reports how far a load has progressed and whether it has finished.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface ILoadingProgress
    {
        float Progress { get; }
        bool HasFinished { get; }
    }
}
