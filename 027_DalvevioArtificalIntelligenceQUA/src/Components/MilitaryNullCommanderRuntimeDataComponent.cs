/*
 * Holds an alarm flag starting false and the name of the area under attack, which stays null until
 * other code sets it.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class MilitaryNullCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool Alarm {get;set;}
    	
    	[IncludeInSavegame]
    	public string AreaUnderAttack {get;set;}
    }
}
