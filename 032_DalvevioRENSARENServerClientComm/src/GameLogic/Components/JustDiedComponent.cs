/*
 * Empty component with no Instantiate method, marked to be saved as a component added at runtime.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [SavegameRuntimeAddedComponent]
    public class JustDiedComponent : IComponent
    {
    }
}
