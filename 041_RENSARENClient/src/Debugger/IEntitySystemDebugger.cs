/*
 * Lets debugging code mark one gameworld entity as the selected one.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Debugger
{
    public interface IEntitySystemDebugger
    {
        void SelectEntity( Entity entity );
    }
}
