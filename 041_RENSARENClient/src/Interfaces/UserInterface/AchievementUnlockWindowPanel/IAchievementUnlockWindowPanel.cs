/*
 * Panel contract that takes an achievement popup view model plus a UI context. Unlike the
 * achievement window panel, it has no showUnlock flag.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.AchievementUnlockWindowPanel
{
    public interface IAchievementUnlockWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IAchievementPopupViewModel achievementPopupViewModel, IUIContext uiContext);
    }
}
