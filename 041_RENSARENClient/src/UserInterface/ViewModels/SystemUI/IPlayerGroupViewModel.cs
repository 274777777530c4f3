/*
 * Declares one player row in a lobby: a settable MultiplayerUser, index, local-user and show-ready
 * flags, and observable name and ready state. Each action (set ready, kick, invite, auto-invite,
 * match, mute, show profile) has a matching observable Can flag. UserUpdated is an observable
 * action carrying a MultiplayerUser.
 */
using Dalvevio.Multiplayer;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public interface IPlayerGroupViewModel
    {
        MultiplayerUser User { get; set; }

        int UserIndex { get;}

        bool IsLocalUser { get;}

        bool ShowReady { get; }

        IObservableValue<string> UserName { get; }

        IObservableValue<bool> IsReady { get; }

        IObservableValue<bool> CanKick { get; }

        IObservableValue<bool> CanInvite { get; }

        IObservableValue<bool> CanAutoInvite { get; }

        IObservableValue<bool> CanMatch { get; }

        IObservableValue<bool> CanMute { get; }

        IObservableValue<bool> CanShowProfile { get; }

        IObservableValue<bool> CanSetReady { get; }

        IObservableAction<MultiplayerUser> UserUpdated { get; }

        void SetReady(bool ready);

        void KickUser();

        void Invite();

        void AutoInvite();

        void Match();

        void Mute(bool mute);

        void ShowProfile();
    }
}
