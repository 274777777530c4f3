using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using System.Collections.Generic;
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	/// <summary>
	/// Runtime state of one cell, combining terrain, occupant and tile status effects.
	/// </summary>
	public interface IRuntimeGridCell: IGridCell
	{
		/// <summary>
		/// IsTileWalkable tells only about terrain, while IsWalkable takes more into account, such
		/// as a locked cell or an occupant.
		/// </summary>
		bool IsWalkable { get; }
		bool IsLocked { get; }
		bool IsTileWalkable { get; }
		CellCoverType CoverType { get; }
		bool HasCover { get; }
		IEnumerable<IRuntimeGridCell> ReachableCells { get; }
		/// <summary>
		/// Holds the occupying entity as object.
		/// </summary>
		object Entity { get; set; }
		bool HasTileStatusEffects { get; }
		/// <summary>
		/// True if the cell has at least one of the given flag bits set.
		/// </summary>
		bool HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties properties);
	}

	/// <summary>
	/// Bit flags that can be combined; bits 2 and 8 are unused.
	/// </summary>
	[Flags]
	public enum TileStatusEffectProperties
	{
		None = 0,
		// Set by the big rocks
		IsStopper = 1 << 0,
		// Sets when the weight tile tile is active
		IsWalkable = 1 << 1,
		// Set by the sand which is covering the lower half of an agent if he sits in it
		HalfCover = 1 << 3,
		// Set by the source cover to be able to remove from another tile which is also giving full cover
		FullCover = 1 << 4,
		// Sets when the void tile is active
		RemovesTarget = 1 << 5,
		// Dummy AreaOfEffect for this one - Sets when the Sand Tile is active
		BlocksAoEAttacks = 1 << 6,
		// Dummy AreaOfEffect for this one - Sets when the blue health tile is active
		IsBeneficial = 1 << 7,
		// Dummy AreaOfEffect for this one -Sets when the fire tile is active
		IsDangerous = 1 << 9
	}
}
