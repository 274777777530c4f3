/*
 * Holds three pieces of per-commander state: a respawn count starting at 0, and two flags.
 */
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components
{
    [SavegameRuntimeAddedComponent]
    public class BlissedVillageCommanderRuntimeDataComponent : IComponent 
    {
    	[IncludeInSavegame]
    	public int ZombiesRespawned { get; set; }
    	
    	/// <summary>
    	/// Unlike the other flag this one starts true, so a fresh component already reports it set.
    	/// </summary>
    	[IncludeInSavegame]
    	public bool SetInactiveTags { get; set; } = true;
    	
    	[IncludeInSavegame]
    	public bool AllAttack { get; set; }
    }
}
