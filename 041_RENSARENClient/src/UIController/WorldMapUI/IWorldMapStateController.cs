/*
 * Switches the world map between the resting, rebels and default states.
 */
namespace RENSAREN.Client.UIController.WorldMapUI
{
	public interface IWorldMapStateController
	{
		void GotoResting();
		void GotoRebels();
		void GoBackToDefault();
	}
}
