/*
 * Damage variant, flagged critical or not, that computes a damage amount from a source calculation
 * workspace, a modificator, a random number generator and a success threshold, and builds a
 * visualization item for a target entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IDamageQuality
    {
        bool IsCritical { get; }

        int GetDamage( SourceCalculationWorkspace sourceCalculationWorkspace, int modificator, IRandomNumberGenerator randomNumberGenerator, float successThreshold);

        IVisualizationItem CreateVisualizationItem( Entity target, IVisualizationItemFactory visualizationItemFactory );
    }
}
