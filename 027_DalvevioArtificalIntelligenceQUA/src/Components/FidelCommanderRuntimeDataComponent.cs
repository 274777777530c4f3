/*
 * Holds one flag, FidelSwitchedTeam, starting false, and nothing else; no code here sets it.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class FidelCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool FidelSwitchedTeam {get;set;}
    }
}
