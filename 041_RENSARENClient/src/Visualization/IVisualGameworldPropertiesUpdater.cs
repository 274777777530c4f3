/*
 * Single-method contract that receives a gameplay properties component to apply.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Visualization
{
	public interface IVisualGameworldPropertiesUpdater
	{
		void UpdateGameworldProperties( GameplayPropertiesComponent gameplayPropertiesComponent );
	}
}
