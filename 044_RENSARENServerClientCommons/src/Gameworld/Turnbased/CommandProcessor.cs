/*
 * Applies incoming commands to the gameworld, one at a time, for the agent in the current turn
 * slot, and decides after each whether that agent keeps acting or the turn moves on. The current
 * slot is copied into the shared command context, first by Start and afterwards by the evaluator's
 * OnTurnChanged event. This keeps sanity checks and execution on the same slot this class uses.
 * Each accepted command runs first, then trigger feedback and the mission-end check follow before
 * the next command is looked at.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    /// <summary>
    /// Represents the authority on state.
    /// </summary>
    public class CommandProcessor : ICommandProcessor, IReadonlyCommandProcessor
    {
        private readonly IAgentTurnEvaluator mAgentTurnEvaluator;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly DefaultCommandContext mCommandContext;
        private readonly IActionSystem mActionSystem;

        /// <summary>
        /// Null until Start or a turn change sets it; Execute and AreActionsAvailable dereference
        /// it, so Start must run first.
        /// </summary>
        private ITurnSlot mCurrentSlot;

        public CommandProcessor(IAgentTurnEvaluator agentTurnEvaluator, IActionSystem actionSystem, IGameworldInstance gameworldInstance, DefaultCommandContext commandContext)
        {
            mAgentTurnEvaluator = agentTurnEvaluator;
            mActionSystem = actionSystem;
            mGameworldInstance = gameworldInstance;
            mCommandContext = commandContext;
            mAgentTurnEvaluator.OnTurnChanged += OnTurnChanged;
        }

        public void Start()
        {
            SetCurrentSlot(mAgentTurnEvaluator.CurrentSlot);
        }

        private void SetCurrentSlot(ITurnSlot currentSlot)
        {
            mCurrentSlot = currentSlot;
            // Kept in step with mCurrentSlot so command sanity checks and execution read the same
            // slot.
            mCommandContext.CurrentTurnSlot = currentSlot;
        }

        public void Execute(IEnumerable<ICommand> commands)
        {
            foreach (ICommand command in commands)
            {
                // A command that fails the check is logged and skipped, without advancing the
                // evaluator or the turn.
                if (!command.IsSane(mCommandContext))
                {
                    Logger.Error("CommandProcessor.Execute(): Command {0} is not sane and will be disregarded!\nReason: {1}", command.GetType().Name, command.ReasonForInsanity);
                    continue;
                }

                ExecuteCommand(command);
                // If ProceedToNextSlot raises OnTurnChanged, mCurrentSlot is replaced, so later
                // commands in the same batch are checked against the next slot.
                if (AreActionsAvailable())
                {
                    mGameworldInstance.GameworldPresentationSystem.ContinueAgentsTurn(new AgentContinueTurnVisualizationEvent(mCurrentSlot.Agent.Id));
                }
                else
                {
                    ProceedToNextSlot();
                }
            }
        }

        public int? ActiveAgentId 
        {
            get
            {
                if(mCurrentSlot != null && !mCurrentSlot.IsEmpty)
                    return mCurrentSlot.Agent.Id;

                return null;
            }
        }

        private void ExecuteCommand(ICommand command)
        {
            // The command is applied before the evaluator advances. Gamelogic triggers are
            // consumed before the mission-end check, and mission-scope triggers after it, so any
            // activated during the check are shown in this same step.
            command.Execute(mCommandContext);
            mAgentTurnEvaluator.NextCommand();

            mGameworldInstance.GameworldPresentationSystem.VisualizeTriggerFeedback(mGameworldInstance.TriggerSystem.ConsumeActivatedTriggers(Interfaces.Trigger.TriggerScope.Gamelogic));
            mGameworldInstance.MissionEndEvaluator.Evaluate(mCommandContext);
            mGameworldInstance.GameworldPresentationSystem.VisualizeTriggerFeedback(mGameworldInstance.TriggerSystem.ConsumeActivatedTriggers(Interfaces.Trigger.TriggerScope.Mission));
        }

        private bool AreActionsAvailable()
        {
            // An empty slot has no agent to act, so it counts as having no actions left and the
            // turn proceeds.
            return !mCurrentSlot.IsEmpty && mActionSystem.IsActionAvailable(mCurrentSlot.Agent, GameworldActionType.StandardAction);
        }

        private void ProceedToNextSlot()
        {
            mAgentTurnEvaluator.ProceedToNextSlot();
        }

        private void OnTurnChanged(object sender, TurnChangedEventArgs args)
        {
            SetCurrentSlot(args.CurrentSlot);
        }
    }
}
