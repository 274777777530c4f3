/*
 * Pathfinding cost based on tactical position. A cell costs ConcealmentCost, CoverCost,
 * SightBlocker or NoCoverCost depending on what it offers the moving entity. The calculation
 * queries the cover and concealment systems passed in, and checks the cell's own line-of-sight
 * blocking at the entity's height at root. In Create, the factory passes its four costs along with
 * the entity and systems, and does not use the cell-information dictionary. Setting the entity
 * through the Entity property refreshes the cached height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Pathfinding
{
    public class TerrainPathCostCalculation : IPathCostCalculation
    {
        /// <summary>
        /// Built once per type by listing all DirectionType values and keeping the straight ones,
        /// so each cost call loops over a fixed array.
        /// </summary>
        private static readonly DirectionType[] sStraightDirections = Enum.GetValues(typeof(DirectionType))
                                                                   .Cast<DirectionType>()
                                                                   .Where(direction => direction.IsStraight()).ToArray();

        private IConcealmentSystem mConcealmentSystem;
        private ICoverSystem mCoverSystem;

        private Entity mEntity;
        /// <summary>
        /// Cached from Physique when Entity is set, so CalculateCost does not recompute it for
        /// every cell.
        /// </summary>
        private EntityHeight mEntityHeightAtRoot;

        public float NoCoverCost { get; set; }
        public float CoverCost { get; set; }
        public float SightBlocker { get; set; }
        public float ConcealmentCost { get; set; }

        public Entity Entity
        {
            get { return mEntity; }
            // Assigning mEntity directly would leave mEntityHeightAtRoot stale, so entity changes
            // should go through this setter.
            set
            {
                this.mEntity = value;
                this.mEntityHeightAtRoot = Physique.GetEntityHeightAtRoot(value);
            }
        }

        /// <summary>
        /// The constructor assigns through the Entity property, so mEntityHeightAtRoot is set from
        /// the start.
        /// </summary>
        public TerrainPathCostCalculation(Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem, float noCoverCost, float coverCost, float sightBlocker, float concealmentCost)
        {
            NoCoverCost = noCoverCost;
            CoverCost = coverCost;
            SightBlocker = sightBlocker;
            ConcealmentCost = concealmentCost;

            this.Entity = entity;
            this.mCoverSystem = coverSystem;
            this.mConcealmentSystem = concealmentSystem;
        }

        #region IPathCostCalculation  Members

        public float CalculateCost(Dalvevio.RENSAREN.ServerClientCommons.Pathfinding.Node parentNode, IRuntimeGridCell cell, IRuntimeGridLink link)
        {
            bool concealed = false;
            bool covered = false;
            bool bearsSight = false;
            // The three flags are ORed across directions. Because || short-circuits, once a flag
            // is true its query is skipped for the remaining directions.
            foreach (DirectionType direction in sStraightDirections)
            {
                cell.GetConcealment(direction);
                bearsSight = bearsSight || cell.IsBlockingLineOfSight(direction, this.mEntityHeightAtRoot);

                // Only FullCover counts as covered; any other cover result leaves the flag false.
                covered = covered ||
                          mCoverSystem.GetCoverAtPosition(this.mEntity, cell, link.Direction) is FullCover;
                concealed = concealed || mConcealmentSystem.IsConcealedOnMapAtPosition(this.mEntity, cell, link.Direction);
            }

            // The order of these checks sets precedence: concealment beats cover, and cover beats
            // a sight blocker. Example: a cell that is both concealed and fully covered returns
            // ConcealmentCost.
            if (concealed)
            {
                return ConcealmentCost;
            }
            if (covered)
            {
                return CoverCost;
            }
            if (bearsSight)
            {
                return SightBlocker;
            }

            // Reached only when no straight direction gave concealment, full cover or blocked
            // sight.
            return NoCoverCost;
        }
        #endregion
    }

    public class TerrainPathCostCalculationFactory : IPathCostCalculationFactory
    {
        #region IPathCostCalculationFactory  Members

        [IgnoreInSavegame]
        public float NoCoverCost { get; set; }
        [IgnoreInSavegame]
        public float CoverCost { get; set; }
        [IgnoreInSavegame]
        public float SightBlocker { get; set; }
        [IgnoreInSavegame]
        public float ConcealmentCost { get; set; }

        [UsedImplicitly]
        public TerrainPathCostCalculationFactory() {}

        public object Instantiate()
        {
            return new TerrainPathCostCalculationFactory
                   {
                       NoCoverCost = this.NoCoverCost,
                       CoverCost = this.CoverCost,
                       SightBlocker = this.SightBlocker,
                       ConcealmentCost = this.ConcealmentCost
                   };
        }

        public IPathCostCalculation Create(Dictionary<IntVector2D, CellFlags> additionalCellInformation, Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            // Each call builds a new calculation bound to the given entity and systems, using the
            // factory's current costs.
            return new TerrainPathCostCalculation(entity, coverSystem, concealmentSystem, NoCoverCost, CoverCost, SightBlocker, ConcealmentCost);
        }
        #endregion
    }
}
