/*
 * Processes the results of a world map battle after it has ended.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation
{
	public interface IWorldMapSimulation
	{
		void ProcessPostBattle(WorldMapBattle battle);	
	}
}
