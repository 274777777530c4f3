/*
 * Declares the multiplayer entry panel and its MultiplayerGameType enum. Undefined is the enum's
 * first value, so it is also the default. The panel has observable flags and calls to host a new
 * or existing game, create a lobby, find a match, or go back.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public enum MultiplayerGameType
    {
        Undefined,
        NewGame, 
        ExistingGame,
        JoinGame
    }

    public interface IMultiplayerPanelViewModel : IDisposable
    {
        IObservableValue<bool> ShowPlayMultiplayer { get; }

        IObservableValue<bool> IsMatchmaking { get; }

        IObservableValue<bool> IsBusy { get; }

        IObservableValue<bool> HasLobby { get; }

        bool IsPlayTogether { get; }

        IObservableValue<MultiplayerGameType> GameType { get; }

        void HostGame(bool newGame);

        void CreateLobby();

        void FindMatch();

        void Back();
    }
}
