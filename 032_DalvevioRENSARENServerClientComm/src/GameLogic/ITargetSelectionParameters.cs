/*
 * Holds the entity that target selection runs for; it can be reassigned.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public interface ITargetSelectionParameters
    {
        Entity EntityForTargetSelection { get; set; }
    }
}
