using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	/// <summary>
	/// Turns the melee target toward the attacker's tile, with the same rules as any look-at:
	/// a dead, unconscious, fallen or overwatching target keeps its facing.
	/// </summary>
	public class MeleeTargetLooksAtSourceCalculationResult : LookAtPositionCalculationResult
	{
		public MeleeTargetLooksAtSourceCalculationResult(Entity target, EntityCalculationParameters parameters)
			: base(target, parameters.Source.GetAgentGridPosition())
		{
		}
	}
}
