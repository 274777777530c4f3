/*
 * Declares the multiplayer lobby panel on top of the base lobby contract. It holds mercenary and
 * player id arrays, observable savegame brief, lobby, member count and difficulty, several
 * observable flags, the player and mercenary assignment collections, and the GameState. Connection
 * errors and lobby updates arrive through observable actions. A game is set up either with
 * InitNewGame, given difficulty, mercenaries and a tutorial flag, or with InitLoadGame, given a
 * savegame brief. StartGame takes a callback, and Reset returns a promise.
 */
using System;
using RENSAREN.Client.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Multiplayer;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IMultiplayerLobbyPanelViewModel : IMultiplayerLobbyViewModel, IDisposable
    {
        int[] Mercenaries { get; }
        int[] PlayerIds { get; }

        IObservableValue<SavegameBrief> SavegameBrief { get; }
        IObservableValue<Dalvevio.Multiplayer.Lobby> Lobby { get; }

        IObservableValue<int> MemberCount { get; }
        IObservableValue<int> Difficulty { get; }

        IObservableVariable<bool> SkipTutorial { get; }
        IObservableVariable<bool> CanStart { get; }
        IObservableVariable<bool> IsReadyToStart { get; }
        IObservableVariable<bool> IsMatchmaking { get; }
        IObservableVariable<bool> IsHost { get; }
        IObservableVariable<bool> IsEditable { get; }
        IObservableVariable<bool> HasLobbyData { get; }
        IObservableCollection<IPlayerGroupViewModel> PlayerGroups { get; }
        IObservableCollection<IMercAssignmentGroupViewModel> MercAssignments { get; }

        IObservableVariable<GameState> GameState { get; }

        IObservableAction<PlatformError> OnConnectionError { get; }

        IObservableAction<Dalvevio.Multiplayer.Lobby> OnLobbyUpdate { get; }

        void SetSavegameBrief(SavegameBrief brief);
        void InitNewGame(int difficulty, int[] mercenaries, bool skipTutorial);
        void InitLoadGame(SavegameBrief brief);

        void StartGame(Action action);

        IPromise<Nothing> Reset(string debugText);
    }
}
