/*
 * Computes reachability across an editable grid using a height threshold.
 */
namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public interface IReachabilityCalculator
    {
        void CalculateReachability(IEditableGrid grid, float heightThreshold);
    }
}
