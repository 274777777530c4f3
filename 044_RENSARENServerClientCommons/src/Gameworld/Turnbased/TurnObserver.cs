/*
 * Runs the start and end of an agent's turn. StartTurn builds one selection event from the agent's
 * id and grid position and hands that same instance to every registered start listener, then to
 * the presentation system. It then fires start-turn triggers for that agent and passes their
 * feedback to the presentation system. EndTurn does the same with a deselection event but fires no
 * triggers. Listeners can only be added, and the presentation system can be swapped through its
 * setter between calls.
 */
namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    using System.Collections.Generic;

    using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
    using RENSAREN.ServerClientCommons.Interfaces.Trigger;
    using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

    /// <summary>
    /// Observer, which is used to start/end turns.
    /// </summary>
    public class TurnObserver : ITurnObserver
    {
        /// <summary>
        /// The gameworld feedback system, which may record log/feedback data.
        /// </summary>
        private IGameworldPresentationSystem mGameworldPresentationSystem;

        /// <summary>
        /// Listeners run in registration order, and one registered twice is called twice.
        /// </summary>
        private readonly IList<IStartturnListener> mStartturnListeners = new List<IStartturnListener>();

        private readonly IList<IEndturnListener> mEndturnListeners = new List<IEndturnListener>();

        private readonly IEntitySystem mEntitySystem;

        private readonly ITriggerSystem mTriggerSystem;

        public TurnObserver(IGameworldPresentationSystem gameworldPresentationSystem, IEntitySystem entitySystem, ITriggerSystem triggerSystem)
        {
            this.mGameworldPresentationSystem = gameworldPresentationSystem;
            this.mEntitySystem = entitySystem;
            this.mTriggerSystem = triggerSystem;
        }

        public void StartTurn(Agent agent)
        {
            // The grid position is read from the entity system at call time, so the event shows
            // where the agent stands when its turn begins.
            var selectionVisualizationEvent = new AgentSelectionVisualizationEvent(
                agent.Id, 
                agent.GetAgentGridPosition(this.mEntitySystem));

            foreach (var listener in this.mStartturnListeners)
            {
                listener.StartAgentsTurn(agent, selectionVisualizationEvent);
            }

            // The listeners get the event before the presentation system does, so anything they
            // change on it is what gets presented.
            this.mGameworldPresentationSystem.StartAgentTurn(selectionVisualizationEvent);

            // consume triggers
            var timelisce = this.mTriggerSystem.UpdateAndConsumeTriggers(new StartTurnTriggerEvent(agent.Id), TriggerScope.All);

            // Trigger feedback is sent after the selection, so the presentation system gets the
            // turn start before the effects it caused.
            this.mGameworldPresentationSystem.VisualizeTriggerFeedback(timelisce);
        }

        public void EndTurn()
        {
            // A fresh deselection event with no agent data is built for each call.
            var deselectionVisualizatonEvent = new AgentDeselectionVisualizationEvent();

            foreach (var endturnListener in this.mEndturnListeners)
            {
                endturnListener.EndAgentsTurn(deselectionVisualizatonEvent);
            }

            this.mGameworldPresentationSystem.EndAgentTurn(deselectionVisualizatonEvent);
        }

        #region Property Setters

        /// <summary>
        /// Sets the gameworld feedback system, which may record log/feedback data.
        /// </summary>
        public IGameworldPresentationSystem GameworldPresentationSystem
        {
            set
            {
                // Takes effect for later StartTurn and EndTurn calls, and there is no getter.
                this.mGameworldPresentationSystem = value;
            }
        }

        #endregion Property Setters

        /// <summary>
        /// Registers the start turn listener.
        /// </summary>
        /// <param name="listener">
        /// The listener.
        /// </param>
        public void RegisterStartTurnListener(IStartturnListener listener)
        {
            this.mStartturnListeners.Add(listener);
        }

        /// <summary>
        /// Registers the end turn listener.
        /// </summary>
        /// <param name="listener">
        /// The listener.
        /// </param>
        public void RegisterEndTurnListener(IEndturnListener listener)
        {
            this.mEndturnListeners.Add(listener);
        }
    }
}
