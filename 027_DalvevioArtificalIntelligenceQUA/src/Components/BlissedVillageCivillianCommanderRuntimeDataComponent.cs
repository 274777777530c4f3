/*
 * Stores one flag, AlreadyAssignedGuardPoint, starting false, as a component whose only state is
 * this property.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class BlissedVillageCivillianCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public bool AlreadyAssignedGuardPoint {get;set;}
    }
}
