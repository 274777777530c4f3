/*
 * Dialog panel contract wired with a function that maps a match type to a promise of Nothing, an
 * error view, a close callback, a league player search view model and a UI context.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CasualLauncherDialogPanel
{
    public interface ICasualLauncherDialogPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(Func<MatchType, IPromise<Nothing>> showLoadout, 
            IErrorView errorView, 
            Action closeCallback, 
            ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel,
            IUIContext uiContext);
    }
}
