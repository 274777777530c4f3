/*
 * Holds one integer counter, Losses, as a component; it starts at 0 and only outside code changes
 * it.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class AIBattleNullCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public int Losses { get; set; }
    	
    }
}
