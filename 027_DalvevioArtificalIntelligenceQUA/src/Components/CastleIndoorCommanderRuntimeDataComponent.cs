/*
 * Holds a single flag, WasElliotBlissed, starting false, as a component with no behaviour of its
 * own.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class CastleIndoorCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool WasElliotBlissed { get; set; }
    }
}
