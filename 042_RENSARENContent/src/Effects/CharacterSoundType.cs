using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Content.Effects
{
	public enum CharacterSoundType
	{
		/// <summary>
		/// Values follow declaration order, so inserting a member renumbers every later one; Idle1
		/// sits after ToIdle rather than beside Idle2.
		/// </summary>
		[UsedImplicitly] TakeDamage = 0,
		[UsedImplicitly] Idle2,
		[UsedImplicitly] Idle3,
		[UsedImplicitly] Falling,
		[UsedImplicitly] Pulled,
		[UsedImplicitly] Pushed,
		[UsedImplicitly] SpawnStart,
		[UsedImplicitly] SpawnLanding,
		[UsedImplicitly] Walkstep1,
		[UsedImplicitly] Walkstep2,
		[UsedImplicitly] Win,
		[UsedImplicitly] ToIdle,
		[UsedImplicitly] Idle1,
		[UsedImplicitly] ShipEnd,
		[UsedImplicitly] ShipFly,
		[UsedImplicitly] ShipIdleShuttering1,
		[UsedImplicitly] ShipIdleShuttering2,
		[UsedImplicitly] ShipStop,
		[UsedImplicitly] SpawnCommentator
	}
}
