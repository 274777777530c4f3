/*
 * Scene-level contract that takes the same loadout function, error view and player search view
 * model as the casual launcher dialog panel, plus a challenge controller, but no close callback.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CasualLauncherScene
{
    public interface ICasualLauncherScene : IUserInterfaceScene, IDisposable
    {
        void SetData(Func<MatchType, IPromise<Nothing>> showLoadout, IErrorView errorView, ILeaguePlayerSearchViewModel leaguePlayerSearchViewModel, IChallengeController challengeController, IUIContext uiContext);
    }
}
