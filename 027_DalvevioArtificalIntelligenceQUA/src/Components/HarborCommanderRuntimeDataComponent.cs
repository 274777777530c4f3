/*
 * Holds two harbor flags, both starting false, and the DrugCarrier number.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames	;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class HarborCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool BoatIsLoaded {get;set;}
    	
    	/// <summary>
    	/// Starts at -1 rather than 0, so 0 stays distinct from the unset starting value.
    	/// </summary>
    	[IncludeInSavegame]
    	public int DrugCarrier {get;set;} = -1;
    	
    	[IncludeInSavegame]
    	public bool AllGuardsDead {get;set;}
    }
}
