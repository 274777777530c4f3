using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
namespace RENSAREN.Client.UserInterface.PlayerStatusMessagePanel {
	public partial class PlayerStatusMessagePanelLogic {
		/// <summary>
		/// Seconds a notice stays on screen between the intro and the outro tween.
		/// </summary>
		private const float MESSAGE_DISPLAY_TIME = 3f;
		/// <summary>
		/// Runs for every notice the center shows; a null notice (the queue ran empty) never gets
		/// here. The notice's bindings and animations live in the repositories passed in, so they
		/// are disposed as soon as the center moves on, and the binding starts the chain.
		/// </summary>
		private void OnCurrentNotificationChanged (INotificationViewModel notification, BindingRepository bindings, AnimationRepository animations) {
			var player = notification.SourcePlayer;
			AvatarIcon.Texture()(player.MasterImage);
			PlayerLevel.Text = FormatPlayerLevel(player.Level);
			Name.Text = player.DisplayName;
			Message.Text = Translate(notification.TextId);
			IconChallenge.Visible = notification.Type == NotificationType.Challenge;
			IconFriend.Visible = notification.Type == NotificationType.Friend;
			if (notification.Type == NotificationType.Challenge)
				SpeakChallenged();
			Show();
			// Next is called last: it disposes this notice and shows the following one, if any.
			animations.TriggerImmediate()
				.Tween(IntroTween)
				.Wait(MESSAGE_DISPLAY_TIME)
				.Tween(OutroTween)
				.Do(Hide)
				.Do(mViewModel.Next);
		}
	}
}
