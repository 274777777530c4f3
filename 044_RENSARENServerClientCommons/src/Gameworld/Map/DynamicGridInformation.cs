/*
 * Keeps the runtime state of the map that the static grid does not hold. That state is which cells
 * agents occupy, read fresh from the entity system on each query, and a per-cell list of tile
 * status effects. GetLockedCells and GetEntityAt scan every agent on each call, so they always
 * match current component data and nothing is cached.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class DynamicGridInformation : IDynamicGridInformation
    {
        private readonly IEntitySystem mEntitySystem;
        /// <summary>
        /// Each list is created on the first AddTileStatusEffect for its cell, and the shown code
        /// never removes effects.
        /// </summary>
        private readonly IDictionary<IntVector2D, IList<TileStatusEffect>> mTileStatusEffects;

        public DynamicGridInformation(IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
            mTileStatusEffects = new Dictionary<IntVector2D, IList<TileStatusEffect>>(new AotCompatibleComparer<IntVector2D>());
        }

        public IEnumerable<IntVector2D> GetLockedCells()
        {
            return mEntitySystem.GetAllAgents().SelectMany(GetBlockedPositions);
        }

        private IEnumerable<IntVector2D> GetBlockedPositions(Agent agent)
        {
            if (!mEntitySystem.HasComponent<IPositionComponent>(agent))
                return new IntVector2D[0];

            return mEntitySystem.GetComponent<IPositionComponent>(agent).BlockedGridPositions;
        }

        public object GetEntityAt(IntVector2D position)
        {
            // Like GetLockedCells this skips agents without a position component.
            return mEntitySystem.GetAllAgents().FirstOrDefaultAotCompatible(a => mEntitySystem.HasComponent<IPositionComponent>(a) && mEntitySystem.GetComponent<IPositionComponent>(a).BlockedGridPositions.ContainsAotCompatible(position));
        }

        public void AddTileStatusEffect(IntVector2D position, TileStatusEffect statusEffect)
        {
            if (!mTileStatusEffects.ContainsKey(position))
                mTileStatusEffects.Add(position, new List<TileStatusEffect>());

            // Duplicates are kept, so adding the same effect twice makes it appear twice at that
            // cell.
            mTileStatusEffects[position].Add(statusEffect);
        }

        public IEnumerable<TileStatusEffect> GetStatusEffectsAt(IntVector2D position)
        {
            // Callers get an array copy, so they cannot change the stored list. A cell with no
            // effects gets the shared empty array and gains no dictionary entry.
            return mTileStatusEffects.ContainsKey(position) ? mTileStatusEffects[position].ToArray() : sEmptyStatusEffects;
        }

        private static readonly IEnumerable<TileStatusEffect> sEmptyStatusEffects = new TileStatusEffect[0];
    }
}
