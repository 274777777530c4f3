/*
 * Passes when the activity's source and its executing entity are the same entity according to the
 * == operator, and fails whenever they differ.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class SourceIsExecutingEntitySourceCondition : ASourceCondition {
        public override bool IsFulfilledBy(ActivityParameters activityParameters) {
            Entity source = activityParameters.Source;
            return source == activityParameters.ExecutingEntity;
        }
    }
}
