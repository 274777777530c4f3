/*
 * Declares what lobby-style panels share: an observable auto-invite user, ready and editable
 * variables, a matchmaking switch, and toggling a player by index.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Unity.NGUI.DataBinding;
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IMultiplayerLobbyViewModel
    {
        IObservableValue<MultiplayerUser> AutoInviteUser { get; }

        IObservableVariable<bool> IsPlayerReady { get; }

        IObservableVariable<bool> IsEditable { get; }
        void Matchmaking(bool enable);
        void TogglePlayer(int playerIndex);
    }
}
