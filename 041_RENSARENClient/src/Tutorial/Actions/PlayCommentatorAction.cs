/*
 * Tutorial action that passes its audio clip path to the meta commentator singleton to speak when
 * executed.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using Dalvevio.Unity.Audio;

	using RENSAREN.Client.Interfaces.Tutorial;

	public class PlayCommentatorAction : IExecutableTutorialAction {
		private readonly string mAudioClipPath;

		public PlayCommentatorAction(string audioClipPath) {
			this.mAudioClipPath = audioClipPath;
		}

		public void Dispose() {
		}


		public void Execute() {
			MetaCommentatorFactory.Instance.Speak(this.mAudioClipPath);
		}
	}
}
