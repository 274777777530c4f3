/*
 * Applies action costs to agents in turn-based play. Each query builds an ActivityParameters with
 * the agent's identifiable composite as the source. IsActionAvailable checks whether a cost can be
 * afforded, and ConsumeRemainingActions deducts it and reports the agent's new ActionScope. At the
 * start of an agent's turn, StartAgentsTurn refills its actions and puts the resulting scope on
 * the selection visualization event. GetCostForAction maps each GameworldActionType to an
 * ActionCost.
 */
using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.GameLogic.Costs;
using RENSAREN.ServerClientCommons.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class ActionSystem : IActionSystem, IStartturnListener
    {
        private readonly IEntitySystem mEntitySystem;

        public ActionSystem(IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
        }

        public ActionScope ConsumeRemainingActions(Agent agent, GameworldActionType actions)
        {
            var parameters = PrepareActivityParametersForActionCost(agent);
            var actionCost = GetCostForAction(actions);
            // The cost is deducted through the parameters' source composite. The scope read
            // afterwards through the entity system therefore reflects the deduction.
            actionCost.DeductFrom(parameters);
            return agent.GetActionScope(mEntitySystem);
        }

        public bool IsActionAvailable(Agent agent, GameworldActionType actions)
        {
            var parameters = PrepareActivityParametersForActionCost(agent);
            var actionCost = GetCostForAction(actions);
            // This is a pure check that deducts nothing. Callers usually pair it with
            // ConsumeRemainingActions for the same action type.
            var isAvailable = actionCost.CanBeAffordedBy(parameters);
            return isAvailable;
        }

        private ActivityParameters PrepareActivityParametersForActionCost(Agent agent)
        {
            var agentSource = mEntitySystem.GetComponent<IIdentifiableComposite>(agent);
            // A shared NullEffectFeedbackBuilder is passed in, and the parameters are verified for
            // action-system use before they are built. Both the check and the deduction use
            // parameters built this way.
            var parameters = new ActivityParametersBuilder()
                .WithSource(agentSource)
                .WithEffectFeedbackBuilder(NullEffectFeedbackBuilder.Instance)
                .VerifyForActionSystem()
                .Build();
            return parameters;
        }

        public void StartAgentsTurn(Agent agent, Interfaces.Gameworld.VisualizationEvents.AgentSelectionVisualizationEvent agentSelectionVisualization)
        {
            var composite = mEntitySystem.GetComponent<IIdentifiableComposite>(agent);
            // The actions are refilled before the scope is read, so the visualization event shows
            // the full budget for the new turn.
            new RefillActionsOperation().ApplyTo(composite);
            agentSelectionVisualization.ActionScope = agent.GetActionScope(mEntitySystem);
        }

        public static ActionCost GetCostForAction(GameworldActionType actions)
        {
            switch (actions)
            {
                case GameworldActionType.NoAction:
                    return new ActionCost();
                case GameworldActionType.FullAction:
                    return new ActionCost { MovementActions = 1, StandardActions = 1 };
                case GameworldActionType.StandardAction:
                    return new ActionCost { StandardActions = 1 };
                case GameworldActionType.MovementAction:
                    return new ActionCost { MovementActions = 1 };
            }
            // Any enum value not handled above fails loudly here, so new action types must be
            // added to this switch.
            throw new System.NotImplementedException($"IsActionAvailable: there is a new GameworldActionType: {actions}");
        }
    }
}
