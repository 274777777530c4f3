/*
 * Removes one agent from the gameworld once its trigger event fires; the scope is whatever the
 * creator passes in rather than a fixed value.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Trigger {
    public class DespawnTrigger : AOneShotTrigger{
        private readonly IGameworldController mGameworldController;
        private readonly ITriggerScope mScope;
        private readonly Agent mAgent;

        public DespawnTrigger(ITriggerEvent triggerEvent, IGameworldController gameworldController, Agent agent, ITriggerScope scope) : base(triggerEvent) {
            mGameworldController = gameworldController;
            mAgent = agent;
            mScope = scope;
        }

        public override ITriggerScope Scope {
            get { return mScope; }
        }

        protected override void Execute(Timeslice result) {
            // The agent given at construction is despawned through the controller; nothing is
            // written into the timeslice.
            mGameworldController.DespawnAgent(mAgent);
        }
    }
}
