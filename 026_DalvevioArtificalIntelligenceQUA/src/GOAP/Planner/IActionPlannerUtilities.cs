using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner
{
    /// <summary>
    /// Interface for all the action planner utilities needed for an action planner to work.
    /// Any object implementing this interface can be passed to the Solve method.
    /// </summary>
    public interface IActionPlannerUtilities
    {
        /// <summary>
        /// Gets how many tries we have for pathing before we give up.
        /// </summary>
        int MaxIterations { get; }

        /// <summary>
        /// Gets the max path length until we give up pathing for this specific path.
        /// </summary>
        int MaxPathLength { get; }

        /// <summary>
        /// Returns all possible actions for a given state as a list.
        /// </summary>
        /// <param name="parentState">State to act on for applying actions. 
        /// MUST NOT CHANGE PARENT STATE. USE ONLY COPIES.</param>
        /// <returns>Returns a list of all viable actions for given state</returns>
        List<IActionPlannerAction> GetActions(IActionPlannerState parentState);

        /// <summary>
        /// Returns whether or not the solution has been found for given state.
        /// </summary>
        /// <param name="currentState">Base state from which path is being formed</param>
        /// <returns>True if solution has been found</returns>
        bool IsSolutionFound(IActionPlannerState currentState);

        /// <summary>
        /// Process solution into an AIActionPlannerSolution (updating it) after successful pathing.
        /// </summary>
        /// <param name="success">Was the search successful. If not the AIActionPlannerSolution.Planner is partial.</param>
        /// <param name="solutionActions">List of actions in the path</param>
        /// <param name="actionPlannerSolution">Solution to update as output</param>
        void ProcessSolution(bool success, List<IActionPlannerAction> solutionActions, ref AIActionPlannerSolution actionPlannerSolution);

        /// <summary>
        /// Returns a heuristic cost of getting to a goal by applying an action to current state.
        /// </summary>
        /// <param name="action">Action to apply</param>
        /// <returns>Heuristic cost of ending up in a goal by applying action</returns>
        int Heuristic(IActionPlannerAction action);

        /// <summary>
        /// Returns whether or not given states are equivalent
        /// </summary>
        /// <param name="state"></param>
        /// <param name="otherState"></param>
        /// <returns></returns>
        bool AreStatesEquivalent(IActionPlannerState state, IActionPlannerState otherState);
        
        /// <summary>
        /// Gets the AI agent state.
        /// </summary>
        /// <returns></returns>
        AIAgentState GetAgentState();
    }
}
