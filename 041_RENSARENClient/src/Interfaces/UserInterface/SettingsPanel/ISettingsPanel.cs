/*
 * Declares a settings panel with two setup methods. SetData links it to the settings scene, a
 * logic root and a UI context. SetLevelUpData supplies a level up title panel and an update
 * dispatcher.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.Interfaces.UserInterface.SettingsPanel
{
    public interface ISettingsPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ISettingsScene settingsScene, ILogicRoot logicRoot, IUIContext uiContext);

        void SetLevelUpData(ILevelUpTitlePanel panel, IUpdateDispatcher updateDispatcher);
    }
}
