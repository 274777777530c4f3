/*
 * Contract for the main menu manager, which holds a settable campaign layer and exposes the
 * multiplayer manager and UI manager. It loads the main menu, directly or from a campaign, with an
 * optional callback. It starts or loads single-player and multiplayer campaigns, and loading a
 * multiplayer save takes an error callback.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using RENSAREN.Client.UserInterface.PrivivioUI;
using System;

namespace RENSAREN.Client
{
    public interface IMainMenuManager : IDisposable
    {
        ICampaignLayer CampaignLayer { get; set; }
        IMultiplayerManager MultiplayerManager { get; }
        IUnityUIManager UIManager { get; }

        /// <summary>
        /// Loads the main menu
        /// </summary>
        IPromise<Nothing> LoadMainMenu(Action mainMenuLoadedAction = null);
        void StartNewCampaign(int difficulty, int[] mercenaryIds, bool skipTutorial, Action customStartCallback = null);

        void LoadMainMenuFromCampaign(Action mainMenuLoadedAction = null);

        void LoadCampaign(string savegame);

        void NewMultiplayerGame(int[] mercenaryIds, int[] playerIds, int difficulty, bool skipTutorials);

        void LoadMultiplayerGame(string savegame, int[] mercenaryIds, int[] playerIds, Action onSaveGameError);
    }
}
