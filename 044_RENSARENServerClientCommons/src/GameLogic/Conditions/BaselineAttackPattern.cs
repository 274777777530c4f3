/*
 * Builds an attack area one cell in front of a core's spawn cells. EnemyBaseline chooses between
 * the attacker's own core and the enemy core. Every spawn grid position of that core is then
 * shifted by the core's view direction, reduced to a unit step on each axis.
 */
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    public class BaselineAttackPattern : IAttackPattern {
        
        private bool enemyBaseline;
        
        public bool EnemyBaseline {
            get {
                return this.enemyBaseline;
            }
            set {
                this.enemyBaseline = value;
            }
        }
        
        /// <summary>
        /// Gets the attack pattern area.
        /// </summary>
        /// <returns>The attack pattern area.</returns>
        public ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, IMapRepresentation mapRepresentation) {
            // Only the chosen core's position data is used after this; the attacker's own position
            // plays no part.
            Agent characterContext = this.EnemyBaseline ? attacker.GetEnemyCore(entitySystem) : attacker.GetOwnCore(entitySystem);
            IPositionComponent corePositionComponent = entitySystem.GetComponent<IPositionComponent>(characterContext);
            IntVector2D viewDirectionNormalized = GetNormalizedViewDirection(corePositionComponent);
            // No on-grid check is made here; cells pushed off the map are removed later by the
            // precalculation.
            return new CellPositionSet(corePositionComponent.SpawnGridPositions.Select((p) => p + viewDirectionNormalized));
        }
        
        private static IntVector2D GetNormalizedViewDirection(IPositionComponent corePositionComponent) {
            IntVector2D viewDirectionOrginal = corePositionComponent.ViewDirection;
            return new IntVector2D(ViewDirectionComponent(viewDirectionOrginal.X), ViewDirectionComponent(viewDirectionOrginal.Y));
        }
        
        /// <summary>
        /// Maps an axis to its sign: a view direction of (3, -2) becomes (1, -1) and (0, 5) becomes
        /// (0, 1), so spawn cell (4, 7) facing (0, 5) yields (4, 8).
        /// </summary>
        private static int ViewDirectionComponent(int original) {
            if ((original < 0)) {
                return -1;
            }
            return ((original == 0) ? 0 : 1);
        }
    }
}
