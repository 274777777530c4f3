/*
 * Declares a faction trophies background panel contract whose one setup call receives just the UI
 * context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesBackgroundPanel
{
	public interface IFactionTrophiesBackgroundPanel : IUserInterfaceBase, IValidProvider
	{
		void SetData(IUIContext uiContext);
	}
}
