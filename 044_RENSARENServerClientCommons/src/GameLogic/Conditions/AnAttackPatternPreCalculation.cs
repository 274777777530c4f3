/*
 * Works out the grid cells an activity's attack pattern can reach and puts them into the activity
 * workspace as a CellPositionSet, where the attack-pattern conditions read them. ApplyTo first
 * checks the calculation cache, keyed by activity id. On a miss it takes the pattern's raw area,
 * drops cells that are off the grid, can drop non-walkable or locked tiles, and applies the
 * subclass's line-of-sight rule. It then stores the result in both the workspace and the cache.
 * The filter flags and the pattern instance are per-calculation settings.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Linq;
using RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    public abstract class AnAttackPatternPreCalculation<TAttackPattern> : ACalculation, IAttackPatternCondition where TAttackPattern : IAttackPattern, new() {
        
        private TAttackPattern attackPattern;
        
        private bool filterNonWalkableTiles;
        
        private bool filterLockedTiles;
        
        /// <summary>
        /// Subclasses decide whether each cell needs a line of sight from the attacker's grid cell;
        /// false skips the detection system entirely.
        /// </summary>
        protected abstract bool RequiresLineOfSight { get; }


        protected TAttackPattern AttackPattern {
            get {
                return this.attackPattern;
            }
            private set {
                this.attackPattern = value;
            }
        }

        protected AnAttackPatternPreCalculation(ulong id) :
            base(id) {
            // For a reference type, default is null, so a new pattern is built; for a value type,
            // the default value is already usable and is kept.
            this.AttackPattern = default(TAttackPattern) == null ? new TAttackPattern() : default(TAttackPattern);
        }
        
        
        private bool DoesMeetLoSRequirements(IntVector2D position, IPositionComponent attackerPositionComponent, ILineOfSightDetectionSystem lineOfSightDetectionSystem) {
            return RequiresLineOfSight == false || lineOfSightDetectionSystem.ExistsLineOfSight(attackerPositionComponent.GridPosition, position);
        }
        
        public bool FilterNonWalkableTiles {
            get {
                return this.filterNonWalkableTiles;
            }
            set {
                this.filterNonWalkableTiles = value;
            }
        }
        
        public bool FilterLockedTiles {
            get {
                return this.filterLockedTiles;
            }
            set {
                this.filterLockedTiles = value;
            }
        }
        
        public override void ApplyTo(ActivityParameters activityContext) {
            // On a hit the cached set is added as is and no filter runs again; the key ignores the
            // filter flags and pattern type, so within one activity the first set cached is the
            // one reused.
            CellPositionSet cellPositionSet = activityContext.CalculationCache.RetrieveCachedObject<CellPositionSet>(GenerateCacheIdentifier(activityContext));
            if ((cellPositionSet != null)) {
                activityContext.Workspace.AddComponent(cellPositionSet);
                return;
            }
            IEntitySystem entitySystem = activityContext.GameworldInstance.EntitySystem;
            Agent source = entitySystem[((int)(activityContext.Source.Id))];
            var attackPatternArea = AttackPattern.GetAttackPatternArea(source, entitySystem, activityContext.GameworldInstance.MapRepresentation);
            IPositionComponent attackerPositionComponent = entitySystem.GetComponent<IPositionComponent>(source);
            // Each Where gates the next, so the on-grid test runs before the tile filters index
            // GameGrid[position]. For example, three cells, one off the grid and one locked, leave
            // one cell when FilterLockedTiles is set.
            IntVector2D[] allowedPositions =
                attackPatternArea.Where(activityContext.GameworldInstance.MapRepresentation.GameGrid.IsPositionOnGrid)
                .Where(pos => ApplyNonWalkableTilesFilter(pos, activityContext.GameworldInstance.MapRepresentation))
                .Where(pos => ApplyLockedTilesFilter(pos, activityContext.GameworldInstance.MapRepresentation))
                .Where(pos => DoesMeetLoSRequirements(pos, attackerPositionComponent, activityContext.GameworldInstance.MapRepresentation.LineOfSightDetectionSystem)).ToArray();
            cellPositionSet = new CellPositionSet(allowedPositions);
            activityContext.Workspace.AddComponent(cellPositionSet);
            // Cached after it is added to the workspace, so later calculations in the same
            // activity take the early return above.
            activityContext.CalculationCache.TryToAddCachedObject(GenerateCacheIdentifier(activityContext),cellPositionSet);
        }
        
        private bool ApplyNonWalkableTilesFilter(IntVector2D position, IMapRepresentation mapRepresentation) {
            // The grid tile is read only when the filter is enabled, because of the short-circuit.
            return FilterNonWalkableTiles == false || mapRepresentation.GameGrid[position].IsTileWalkable == true;
        }
        
        private bool ApplyLockedTilesFilter(IntVector2D position, IMapRepresentation mapRepresentation) {
            return FilterLockedTiles == false || mapRepresentation.GameGrid[position].IsLocked == false;
        }
        
        /// <summary>
        /// The key depends only on the activity id: activity 42 yields "42CellPositionSet".
        /// </summary>
        private static string GenerateCacheIdentifier(ActivityParameters activityContext) {
            return activityContext.ActivityId + "CellPositionSet";
        }
    }
}
