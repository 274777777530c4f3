namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner
{
    /// <summary>
    /// An action planner action
    /// </summary>
    public interface IActionPlannerAction
    {
        /// <summary>
        /// Action planner can use this index to store info about priority order for example. 
        /// Property for easier use from action planner.
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Returns an IActionPlannerState of the same type that is resulting 
        /// by applying this action on parent state. 
        /// IMPORTANT: The state has to be deep copy of the parent state and action has to be applied on that deep copy.
        /// </summary>
        IActionPlannerState State { get; }

        /// <summary>
        /// Returns cost of applying the action
        /// </summary>
        /// <returns></returns>
        int GetCost();
    }
}
