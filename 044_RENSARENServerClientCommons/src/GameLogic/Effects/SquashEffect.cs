/*
 * Changes no game state: it only records a SquashEffectFeedback for the activity's target, keyed
 * by the target's id cast to int.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SquashEffect : AnEffect
	{
		public SquashEffect()
			: base(917504ul)
		{
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			activityParameters.EffectFeedbackBuilder.AddLogicEffectFeedback((int)activityParameters.Target.Id, new SquashEffectFeedback());
		}
	}
}
#pragma warning restore 1591
