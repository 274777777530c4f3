using Dalvevio.GameLogic.Effects;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    /// <summary>
    ///     An effect for the purpose for animating falldowns when receiving damage.
    /// </summary>
    public class FallDownEffect : AnEffect
    {
        /// <summary>
        ///     Initializes a new instance of <see cref="FallDownEffect" />.
        /// </summary>
        public FallDownEffect(): base(917504) {}

        /// <summary>
        /// Only reports a visual fall-down for the target; no game state changes.
        /// </summary>
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            // Target ID is cut to an int to match the feedback builder key.
            activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback((int)activityParameters.Target.Id, new FallDownEffectFeedback());
        }
    }
}
