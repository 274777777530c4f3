/*
 * Returns a direction from attackerPosition toward the enemy core for team teamID.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Utilities
{
    public interface ICoreHelper
    {
        IntVector2D GetEnemyCoreDirection(IntVector2D attackerPosition, int teamID);
    }
}
