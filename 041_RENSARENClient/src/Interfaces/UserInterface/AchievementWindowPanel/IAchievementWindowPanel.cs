/*
 * Panel contract that receives an achievement popup view model, a showUnlock flag and a UI
 * context. The flag is its only input beyond the unlock-window panel's.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.AchievementWindowPanel
{
    public interface IAchievementWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IAchievementPopupViewModel achievementPopupViewModel,bool showUnlock, IUIContext uiContext);
    }
}
