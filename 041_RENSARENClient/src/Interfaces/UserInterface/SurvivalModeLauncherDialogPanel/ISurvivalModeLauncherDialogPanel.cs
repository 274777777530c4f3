/*
 * Declares the survival mode launcher dialog, which receives everything through one SetData call.
 * That call passes the survival mode and player view models, a UI context, the own player identity
 * string and several callbacks.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.UserInterface.SurvivalModeLauncherDialogPanel
{
    public interface ISurvivalModeLauncherDialogPanel : IUserInterfaceBase, IValidProvider
    {
        /// <summary>
        /// showLoadout takes a match type and returns a promise of Nothing. addPanel receives a
        /// panel with an anchor wrapper, and removePanel receives a panel.
        /// </summary>
        void SetData(ISurvivalModeViewModel survivalModeViewModel, Func<MatchType, IPromise<Nothing>> showLoadout, Action closeCallback, Action<IUserInterfaceBase, IAnchorWrapper> addPanel, IPlayerViewModel playerViewModel, Action<IUserInterfaceBase> removePanel, IUIContext uiContext, string ownPlayerIdentity);
    }
}
