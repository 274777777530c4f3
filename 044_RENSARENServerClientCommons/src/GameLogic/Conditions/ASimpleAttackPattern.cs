/*
 * Base for attack patterns whose cells depend only on where the attacker stands.
 * GetAttackPatternArea looks up the attacker's PositionComponent and wraps the positions produced
 * by the subclass in a CellPositionSet.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    
    
    public abstract class ASimpleAttackPattern : IAttackPattern {
        
        /// <summary>
        /// Returns grid cells for an attacker at attackerPosition, which go straight into the set;
        /// the map representation is not passed on, so subclasses cannot consult the map.
        /// </summary>
        protected abstract IEnumerable<IntVector2D> GetAttackPatternPositions(IntVector2D attackerPosition);
        
        /// <summary>
        /// Gets the attack pattern area.
        /// </summary>
        /// <returns>The attack pattern area.</returns>
        public ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, IMapRepresentation mapRepresentation) {
            PositionComponent attackerPosition = entitySystem.GetComponent<PositionComponent>(attacker);
            return new CellPositionSet(GetAttackPatternPositions(attackerPosition.GridPosition));
        }
    }
}
