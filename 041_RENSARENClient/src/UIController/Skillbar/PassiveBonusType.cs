/*
 * Internal enum of passive bonus kinds, visible only inside this assembly; its values run from 0
 * (HitChance) to 7 (Retaliate).
 */
namespace RENSAREN.Client.UIController.Skillbar
{
	internal enum PassiveBonusType
	{
		HitChance, CritChance, Recoil, NightPenalty, Damage, PotentialStealthKill, MeleeOverwatch, Retaliate
	}
}
