/*
 * Returns the cell positions an attacker's pattern covers, computed with the entity system and the
 * map representation.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions
{
    public interface IAttackPattern 
    {
        ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, IMapRepresentation mapRepresentation);
    }
}
