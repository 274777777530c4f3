/*
 * Moves agents on the grid in two ways. MoveAgentOnPath finds a path limited by the agent's
 * Movement attribute and charges its cost against the agent's remaining actions. It then evaluates
 * the path, fires the movement trigger for the path's end and sends everything to the presentation
 * system for visualization. MoveAgentTo fires the movement trigger for the target and then places
 * the agent there directly, with no path, cost or visualization.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class LocomotionSystem : ILocomotionSystem
    {
        private readonly IEntitySystem mEntitySystem;

        private readonly IMapRepresentation mMapRepresentation;

        /// <summary>
        /// Public setter with a private getter, so it can be replaced after construction;
        /// MoveAgentOnPath reads it again on every call.
        /// </summary>
        public IGameworldPresentationSystem GameworldPresentationSystem { private get; set; }

        private readonly IPathEvaluator mPathEvaluator;

        private readonly IActionSystem mActionSystem;

        private readonly ITriggerSystem mTriggerSystem;

	    private readonly IAgentGridCellAssigner mGridCellAssigner;

        public LocomotionSystem(IEntitySystem entitySystem, IMapRepresentation mapRepresentation, IGameworldPresentationSystem gameworldPresentationSystem, IPathEvaluator pathEvaluator, IActionSystem actionSystem, ITriggerSystem triggerSystem, IAgentGridCellAssigner gridCellAssigner)
        {
            mEntitySystem = entitySystem;
            mMapRepresentation = mapRepresentation;
	        GameworldPresentationSystem = gameworldPresentationSystem;
            mPathEvaluator = pathEvaluator;
            mActionSystem = actionSystem;
            mTriggerSystem = triggerSystem;
	        mGridCellAssigner = gridCellAssigner;
        }

        public bool MoveAgentOnPath(int agentId, IntVector2D targetPosition, IPathCostEvaluation pathCostEvaluation)
        {
            var agent = mEntitySystem[agentId];
            var positionComponent = mEntitySystem.GetComponent<IPositionComponent>(agent);

            // An agent already on the target costs nothing, fires no trigger, shows nothing and
            // counts as success.
            if (positionComponent.GridPosition == targetPosition)
                return true;

            var agentContainer = mEntitySystem.GetComponent<IComposite>(agent);
            var attributeContainer = agentContainer.SingleComponent<IAttributeContainer>();
	        // The Movement attribute is truncated to an int and serves both as the path search
	        // radius and as input to the cost calculation.
	        var moveRadius = (int) attributeContainer[Attributes.Movement.ID].Value;
            var path = mMapRepresentation.GetPath(positionComponent.GridPosition, targetPosition, moveRadius);

            var cost = pathCostEvaluation.GetCost(path, moveRadius);

            // Actions are consumed before the path is evaluated, and the returned scope is carried
            // into the visualization event.
            var actionScope = mActionSystem.ConsumeRemainingActions(agent, cost);

            var evaluatedPath = mPathEvaluator.EvaluatePath(positionComponent, path, agent);
            // The trigger is fed the path's last position; the triggers it activates are then
            // collected into the timeslice that goes to the visualization.
            mTriggerSystem.UpdateTrigger(new MovementTriggerEvent(agent.Id, path.LastPosition));
            var timeslice = mTriggerSystem.ConsumeActivatedTriggers(TriggerScope.Gamelogic);
            GameworldPresentationSystem.VisualizeMovement(new AgentMovementVisualizationEvent(agent.Id, evaluatedPath, actionScope, positionComponent.GridPosition, timeslice));
            
            // Returns false only when the evaluated path reports an ambush.
            return !evaluatedPath.WasAmbushed;
        }

	    public LocomotionSystemFeedback MoveAgentTo(int agentId, IntVector2D targetPosition)
		{
			var agent = mEntitySystem[agentId];

			// Triggers are updated and consumed before the grid-cell assigner moves the agent, and
			// the collected timeslice is returned in the feedback.
			mTriggerSystem.UpdateTrigger(new MovementTriggerEvent(agent.Id, targetPosition));

			var timeslice = mTriggerSystem.ConsumeActivatedTriggers(TriggerScope.Gamelogic);

			mGridCellAssigner.MoveAgentTo(agent, targetPosition);

			return new LocomotionSystemFeedback(agentId, targetPosition, timeslice);
		}
	}
}
