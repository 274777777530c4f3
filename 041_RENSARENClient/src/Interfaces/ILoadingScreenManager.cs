/*
 * Shows default, ready and combat loading screens, and exposes SetPlayers and OnPlayerReady in the
 * same shape as ILoadingScreen.
 */
using System;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces
{
    public interface ILoadingScreenManager
    {
        void ShowDefaultLoadingScreen(int numberOfSteps);
        void ShowReadyScene(bool isScriptedMission);
        void PrepareCombatLoadingScreen();
        void Dispose();
        void OnMissionReady();
        event EventHandler OnPlayerReady;
        void ShowCurrentLoadingScreen();
        /// <summary>
        /// The parameter names differ from ILoadingScreen.SetPlayers, but the types match position
        /// by position: two player infos, a view model, an Action and a score service.
        /// </summary>
        void SetPlayers(IClientPlayerInfo player1, IClientPlayerInfo avatarIconOwn, IClientMasterImageViewModel clientMasterImageViewModel, Action avatarIconOther, ISeasonScoreService scoreService);
    }
}
