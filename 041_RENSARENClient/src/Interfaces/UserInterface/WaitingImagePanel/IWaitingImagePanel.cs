/*
 * Declares a waiting image panel whose show and hide animation setup depends on whether the
 * mission is scripted.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.WaitingImagePanel
{
	public interface IWaitingImagePanel : IUserInterfaceBase, IValidProvider
    {
		void SetupShowHideAnimation(bool isScriptedMission, IUIContext uiContext);
    }
}
