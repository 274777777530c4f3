namespace RENSAREN.Client.Tutorial.Actions {
	using Dalvevio.Unity.Audio;
	using Dalvevio.Unity.AudioController;

	using RENSAREN.Client.Interfaces.Tutorial;

	/// <summary>
	/// Plays the resource on the commentator channel, so it is routed like character speech rather
	/// than effects.
	/// </summary>
	public class PlaySoundAction : IExecutableTutorialAction {
		private readonly string mResourcePath;

		public PlaySoundAction(string resourcePath) {
			this.mResourcePath = resourcePath;
		}

		public void Dispose() {
		}


		public void Execute() {
			SoundManager.PlaySound(this.mResourcePath, AudioChannel.ChannelType.Commentator);
		}

	}
}
