/*
 * Keeps two values as a component: a BlackHasSpawned flag starting false and a CurrentRound
 * counter starting at 0; nothing here advances the round.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class BridgeCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool BlackHasSpawned {get;set;}
    	
    	[IncludeInSavegame]
    	public int CurrentRound {get;set;}
    }
}
