/*
 * A disposable loading screen scene that takes both players' info, a master image view model, a
 * doors-closed callback and a season score service, and raises OnPlayerReady.
 */
using System;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces
{
    public interface ILoadingScreen : IUserInterfaceScene, IDisposable
    {
        void OnMissionReady();
        event EventHandler OnPlayerReady;
        void SetPlayers(IClientPlayerInfo me, IClientPlayerInfo opponent, IClientMasterImageViewModel clientMasterImageViewModel, Action onLoadingDoorsClosed, ISeasonScoreService scoreService);
    }
}
