/*
 * Passes once the game world's environment entity carries a SpottedFirstEnemyComponent; the source
 * and targets play no part.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public class IsFirstSpottedEnemyCondition
		: ASourceCondition
	{
		public override bool IsFulfilledBy(ActivityParameters context)
		{
			return context.GameworldInstance.EnvironmentEntity.HasComponent<SpottedFirstEnemyComponent>();
		}
	}
}
