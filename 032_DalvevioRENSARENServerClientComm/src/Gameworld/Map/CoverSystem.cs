/*
 * Works out which cover protects an entity on the grid. It reads per-direction cover from the
 * entity's grid cell and upgrades any non-full cover to full cover when the concealment system
 * reports camouflage concealment for that cell and direction. Attack queries keep only the
 * half-planes that apply from attacker to target and return the cover with the highest
 * significance, while an adjacent attacker always gets no cover. The best-cover query checks every
 * half-plane regardless of attacker, and the direction query lists only directions whose raw cell
 * cover is full, without the concealment upgrade.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class CoverSystem : ICoverSystem
    {
        public CoverSystem(IRuntimeGrid gameGrid, EntitySystem entitySystem, IConcealmentSystem concealmentSystem)
        {
            mConcealmentSystem = concealmentSystem;
            mGameGrid = gameGrid;
            mEntitySystem = entitySystem;
        }

        /// <summary>
        /// Applies the concealment upgrade to the cell's cover for this one direction; no adjacency
        /// or half-plane test is made.
        /// </summary>
        public ICover GetCoverAtPosition(Entity entity, IRuntimeGridCell cell, DirectionType direction)
        {
            var cover = cell.GetCover(direction);

            return ConcealmentAsCoverOverride(entity, cover, cell, direction);
        }

        public ICover GetBestCoverOfEntityPosition(Entity entity)
        {
            var position = entity.GetAgentGridPosition();
            // Off-grid positions return NoCover instead of indexing the grid.
            if (mGameGrid.IsPositionOnGrid(position))
            {
                List<ICover> covers = null;
                foreach (var halfplane in Halfplane.Halfplanes)
                {
                    if (covers == null) covers = new List<ICover>();
                    var cover = mGameGrid[position].GetCover(halfplane.DirectionType);
                    cover = ConcealmentAsCoverOverride(entity, cover, mGameGrid[position], halfplane.DirectionType);
                    covers.Add(cover);
                }
                
                // The covers list stays null only if Halfplanes is empty; otherwise the entry with
                // the greatest Significance is returned.
                return covers != null
                    ? covers.OrderByDescendingAotCompatible(c => c.Significance).First()
                    : NoCover.Instance;
            }
            return NoCover.Instance;
        }

        public ICover DetermineCover(IntVector2D attackerPosition, Entity target)
        {
            return DetermineCover(attackerPosition, target.GetAgentGridPosition(), target);
        }

        public ICover DetermineCover(IntVector2D attackerPosition, IntVector2D targetPosition, Entity target)
        {
            // Adjacent attackers get no cover, even where full cover or concealment exists.
            if (attackerPosition.IsAdjacent(targetPosition))
            {
                return NoCover.Instance;
            }

            List<ICover> covers = null;

            foreach (var halfplane in Halfplane.Halfplanes)
            {
                // Only half-planes that apply from the attacker's position contribute; if none
                // applies, covers stays null and the result is NoCover.
                if (halfplane.DoesApply(attackerPosition, targetPosition))
                {
                    if (covers == null) covers = new List<ICover>();
                    var cover = mGameGrid[targetPosition].GetCover(halfplane.DirectionType);
                    cover = ConcealmentAsCoverOverride(target, cover, mGameGrid[targetPosition], halfplane.DirectionType);
                    covers.Add(cover);
                }
            }

            return covers != null
                ? covers.OrderByDescendingAotCompatible(c => c.Significance).First()
                : NoCover.Instance;
        }

        public List<DirectionType> DetermineCoverDirections(IntVector2D source, IntVector2D target)
        {
            if (source.IsAdjacent(target))
            {
                return sEmptyList;
            }

            List<DirectionType> directions = null;

            foreach (var halfplane in Halfplane.Halfplanes)
            {
                if (halfplane.DoesApply(source, target))
                {
                    if(directions == null) directions = new List<DirectionType>();
                    var cover = mGameGrid[target].GetCover(halfplane.DirectionType);
                    // Only the cell's raw full cover counts here; camouflage concealment is not
                    // consulted.
                    if (cover is FullCover)
                    {
                        directions.Add(halfplane.DirectionType);
                    }
                }
            }
            
            // When half-planes applied but none had full cover, the newly created empty list is
            // returned rather than the shared one.
            return directions ?? sEmptyList;
        }

        private ICover ConcealmentAsCoverOverride(Entity entity, ICover existingCover, IRuntimeGridCell cell, DirectionType direction)
        {
            // Full cover is already the strongest result, so the concealment system is not
            // queried.
            if (existingCover is FullCover) return existingCover;

            if (mConcealmentSystem.CamouflageConcealedAtMapPosition(entity, cell, direction))
                return FullCover.Instance;
            return existingCover;
        }

        private readonly IConcealmentSystem mConcealmentSystem;
        private readonly EntitySystem mEntitySystem;
        private readonly IRuntimeGrid mGameGrid;
        /// <summary>
        /// A single static instance returned by DetermineCoverDirections for adjacent or
        /// no-half-plane cases, so every such caller receives the same list object.
        /// </summary>
        private static readonly List<DirectionType> sEmptyList = new List<DirectionType>();
    }
}
