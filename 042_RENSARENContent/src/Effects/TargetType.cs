/*
 * Effect target selections, marked serializable for Unity storage; values follow declaration
 * order, so reordering them changes the stored numbers.
 */
using System;

namespace RENSAREN.Content.Effects
{
	[Serializable]
	public enum TargetType
	{
		Source,
		SourceCore,
		MainTarget,
		AllTargets,
		AllEnemyTargets,
		AllTargetsWithoutSelf,
		AllTargetsWithoutSelfWithoutSourceCore,
		AllTargetsWithoutSelfWithoutMainTarget,
		AllEnemyAirPirates,
		EnemyCoreFromTargets,
		AllFriendlyAirPirates,
		AllFriendlyAirPiratesNoShip,
		AllEnemyAirPiratesNoShip,
	}
}
