/*
 * Effect with no gameplay change of its own. It only records a CollisionEffectFeedback against the
 * target entity in the effect feedback builder.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class CollisionEffect : RENSAREN.ServerClientCommons.Interfaces.Gameworld.AnEffect
    {
        public CollisionEffect()
            : base(917504L)
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            var collisionFeedback = new CollisionEffectFeedback();
            // Feedback is keyed by the target's Id cast to int.
            activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback((int)activityParameters.Target.Id, collisionFeedback);
        }
    }
}
