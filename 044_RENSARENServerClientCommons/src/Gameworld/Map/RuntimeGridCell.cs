/*
 * Joins a static game grid cell with runtime state: the entity placed on it and the tile status
 * effects held by the dynamic grid information. Cover, walkability and reachability are computed
 * on every access, so effects added later apply at once. Cover is the higher of the static value
 * and every effect's value. Walkability needs the static tile and every effect to allow it, and no
 * entity on the cell.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class RuntimeGridCell : IRuntimeGridCell, IGridCell
    {
        private readonly IGameGridCell mGameGridCell;
        private readonly IDynamicGridInformation mDynamicGridInformation;
        private readonly IRuntimeGrid mGrid;

        public RuntimeGridCell(IGameGridCell gameGridCell, IDynamicGridInformation dynamicGridInformation, IRuntimeGrid grid)
        {
            mGameGridCell = gameGridCell;
            mDynamicGridInformation = dynamicGridInformation;
            mGrid = grid;
        }

        public IntVector2D Position => mGameGridCell.Position;

        public int Key => mGameGridCell.Key;

        /// <summary>
        /// This property alone decides IsLocked. Any non-null object, agent or not, locks the cell.
        /// </summary>
        public object Entity { get; set; }

        public bool HasCover => CoverType != CellCoverType.NoCover;

        /// <summary>
        /// If the static cover is HalfCover and one effect gives FullCover, the result is whichever
        /// has the larger underlying enum value.
        /// </summary>
        public CellCoverType CoverType => GetHigherCoverType(
                                              GetHighestCoverFromTileStatusEffects(),
                                              mGameGridCell.CoverType);

        private static CellCoverType GetHigherCoverType(CellCoverType coverType1, CellCoverType coverType2)
        {
            return (int)coverType1 > (int)coverType2 ? coverType1 : coverType2;
        }

        private CellCoverType GetHighestCoverFromTileStatusEffects()
        {
            // The fold starts at NoCover, so a cell with no effects falls back to its static cover
            // type.
            return mDynamicGridInformation.GetStatusEffectsAt(Position).Aggregate(CellCoverType.NoCover, (coverType, statusEffect) => GetHigherCoverType(coverType, statusEffect.CoverType));
        }

        /// <summary>
        /// Neighbours are looked up as runtime cells through mGrid and filtered only by IsLocked;
        /// tile walkability is not applied here.
        /// </summary>
        public IEnumerable<IRuntimeGridCell> ReachableCells => mGameGridCell.ReachableCells.Select(c => mGrid[c.Position]).Where(c => !c.IsLocked);

        public bool HasTileStatusEffects => mDynamicGridInformation.GetStatusEffectsAt(Position).Any();

        public bool HasAnyTileStatusEffectMatchingAny(TileStatusEffectProperties properties)
        {
            return HasAnyTileStatusEffectMatching(tse => tse.MatchesAny(properties));
        }

        private bool HasAnyTileStatusEffectMatching(System.Func<TileStatusEffect, bool> predicate)
        {
            return mDynamicGridInformation.GetStatusEffectsAt(Position).Any(predicate);
        }

        public bool IsWalkable => IsTileWalkable && !IsLocked;

        public bool IsLocked => Entity != null;

        /// <summary>
        /// A single effect without the IsWalkable bit makes the tile unwalkable, whatever the
        /// others say. With no effects, only the static flag counts.
        /// </summary>
        public bool IsTileWalkable => !HasAnyTileStatusEffectMatching(tse => tse.MatchesNoneOf(TileStatusEffectProperties.IsWalkable))
                                      && mGameGridCell.IsWalkable;

        private bool IsPositionLocked(IntVector2D position)
        {
            return mDynamicGridInformation.GetLockedCells().ContainsAotCompatible(position);
        }
    }
}
