/*
 * Attack pattern covering every grid cell except the first and last rows. It ignores the
 * attacker's position and the entity system.
 */
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class WholeArenaAttackPattern : RENSAREN.ServerClientCommons.Interfaces.GameLogic.Conditions.IAttackPattern
    {
        public ICellPositionSet GetAttackPatternArea(Agent attacker, IEntitySystem entitySystem, RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.IMapRepresentation mapRepresentation)
        {
            // mapHeight is the last row index, so the filter Y > 0 && Y < mapHeight drops row 0
            // and that last row. Example: a grid 10 tall keeps rows 1 through 8.
            int mapHeight = mapRepresentation.GameGrid.GridDimensions.Y - 1;
            var positions = mapRepresentation.GameGrid.GetAllCellPositions().Where(c => c.Y > 0 && c.Y < mapHeight);
            return new CellPositionSet(positions);
        }
    }
}
