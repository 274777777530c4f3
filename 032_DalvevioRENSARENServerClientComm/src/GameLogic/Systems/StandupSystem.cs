/*
 * After any skill is executed, tries to run the get-up-from-fallen-stance activity on the skill's
 * source, with that entity as both source and target.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class StandupSystem : IStandupSystem, IEventListener<SkillWasExecutedEvent>
    {
        private readonly IGameworldInstance mGameworldInstance;

        public StandupSystem(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void On(SkillWasExecutedEvent eventData)
        {
            // No filtering happens here; whether the source actually gets up depends on the
            // outcome of the activity attempt.
            mGameworldInstance.ActivitySystem.TryRunActivity(
                GameLogicIDs.Activities.GetUpFromFallenStance,
                new NullTriggerActivityContext(),
                eventData.Source,
                eventData.Source.GetAgentGridPosition(),
                eventData.Source,
                null);
        }
    }
}
