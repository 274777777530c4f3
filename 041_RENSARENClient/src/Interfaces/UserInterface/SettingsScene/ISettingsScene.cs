/*
 * Declares the settings scene, which takes quit text and a quit button flag, exposes a settable
 * view model and its dialog panel, and hides without disposing.
 */
using RENSAREN.Client.Interfaces.UserInterface.SettingsDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.SettingsScene
{
    public interface ISettingsScene : IUserInterfaceScene
    {
        void SetData(string quitGame, bool hideQuitButton);

        ISettingsSceneViewModel ViewModel { get; set; }

		ISettingsDialogPanel SettingsDialogPanel { get; }

		void HideWithoutDispose();
    }
}
