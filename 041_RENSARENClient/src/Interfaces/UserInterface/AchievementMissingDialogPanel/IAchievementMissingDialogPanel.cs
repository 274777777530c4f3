/*
 * Contract for a disposable dialog panel that is given achievement presentation data, one callback
 * and a UI context, and reports validity through IValidProvider.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.UserInterface.AchievementMissingDialogPanel
{
    public interface IAchievementMissingDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {

        void SetData(AchievementPresentationData achievementData, Action callback, IUIContext uiContext);
    }
}
