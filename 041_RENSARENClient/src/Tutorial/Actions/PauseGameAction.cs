/*
 * Swaps Unity's global time scale with the stored value on Execute, and writes the saved value
 * back on Dispose.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Tutorial;

	using UnityEngine;

	public class PauseGameAction : IExecutableTutorialAction {
		private float mTimeScale;

		public PauseGameAction(float timeScale) {
			this.mTimeScale = timeScale;
		}

		public void Execute() {
			var oldTimeScale = Time.timeScale;
			Time.timeScale = this.mTimeScale;
			// Example: configured 0 while the game runs at 1 leaves Time.timeScale at 0 and this
			// field at 1, which Dispose restores.
			this.mTimeScale = oldTimeScale;
		}


		public void Dispose() {
			Time.timeScale = this.mTimeScale;
		}

		public override string ToString() {
			return $"PauseGameAction(timeScale: {this.mTimeScale})";
		}
	}
}
