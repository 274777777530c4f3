using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Event carrying an activity, its evaluation result, the skill definition and the source
    /// entity, all as public fields. ToString includes only the activity and the result, not the
    /// skill or the source.
    /// </summary>
    public class SkillWasExecutedEvent : IEvent {
        public Activity Activity;
        public ActivityEvaluationResult Result;
        public SkillDefinition Skill;
        public Entity Source;

        public override string ToString() {
            return string.Format("{0}(activity: {1}, result: {2})", nameof(SkillWasExecutedEvent), Activity, Result);
        }
    }
}
