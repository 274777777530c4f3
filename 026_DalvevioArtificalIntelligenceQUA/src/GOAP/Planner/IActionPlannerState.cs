namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner
{
    /// <summary>
    /// A state the action planner searches over. The planner itself never looks inside it: the
    /// IActionPlannerUtilities decide what a state means (goal test, equivalence, actions).
    /// </summary>
    public interface IActionPlannerState
    {
    }
}
