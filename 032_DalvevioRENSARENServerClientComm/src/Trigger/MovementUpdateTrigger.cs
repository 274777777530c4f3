/*
 * After every skill, makes the tile trigger controller re-evaluate its status-value conditions.
 * The activation check always passes, so this runs each time the AfterSkill phase is evaluated.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class MovementUpdateTrigger : ATrigger
    {
        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Registered only for AfterSkill, with an empty id.
        /// </summary>
        public MovementUpdateTrigger(IGameworldInstance gameworldInstance) : 
            base(new[] { TurnPhase.AfterSkill }, new MinimalTriggerDefinition() { Id = string.Empty })
        {
            mGameworldInstance = gameworldInstance;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            mGameworldInstance.TileTriggerController.UpdateStatusValueConditions();
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            return true;
        }
    }
}
