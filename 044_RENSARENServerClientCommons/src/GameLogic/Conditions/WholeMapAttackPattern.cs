/*
 * Attack pattern whose area is every cell of the game grid. The attacker and entity system are
 * ignored.
 */
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class WholeMapAttackPattern : RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions.IAttackPattern
    {
        public ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.IMapRepresentation mapRepresentation)
        {
            // Unlike WholeArenaAttackPattern, no rows are excluded here.
            return new CellPositionSet(mapRepresentation.GameGrid.GetAllCellPositions());
        }
    }
}
