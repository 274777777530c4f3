/*
 * Holds one flag, TeamIsPacified, starting false; the component has no logic and other code
 * decides when to set it.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class CivilianNullCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool TeamIsPacified { get; set; }
    }
}
