/*
 * Declares how an effect, with its activity parameters, is applied to the result of an
 * area-of-effect simulation.
 */
using Dalvevio.GameLogic.Effects;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect
{
	public interface IAreaOfEffectEvaluator
	{
		void ApplyEffectToSimulatedArea(AreaOfEffectSimulationResult simluationResults,
		                                IEffect<ActivityParameters> effectToApply,
		                                ActivityParameters activityParameters);
	}
}
