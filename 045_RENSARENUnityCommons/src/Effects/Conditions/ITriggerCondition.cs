/*
 * Declares a condition that can say whether it requires anything and test effect feedback steps
 * for a match.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.UnityCommons.Effects.Conditions
{
	public interface ITriggerCondition
	{
		bool ReallyRequiresAnything();
		bool IsMatchingStep(AnEffectFeedback step);
	}
}
