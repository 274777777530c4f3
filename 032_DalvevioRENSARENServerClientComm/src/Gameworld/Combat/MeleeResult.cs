/*
 * Pairs a target stance number with a melee attack height. The constructor stores both values
 * unchanged, and both fields stay publicly writable afterwards.
 */
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
	public class MeleeResult
	{
		public MeleeAttackHeight AttackHeight;
		public int TargetStance;

		public MeleeResult(int targetStance, MeleeAttackHeight attackHeight)
		{
			TargetStance = targetStance;
			AttackHeight = attackHeight;
		}
	}
}
