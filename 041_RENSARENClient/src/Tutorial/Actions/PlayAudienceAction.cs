/*
 * Two tutorial actions for the audience. One posts a tutorial-started event carrying a base
 * excitement level to the battle state messaging singleton. The other maps an audience method
 * value onto the matching call on the audience singleton. Neither action holds resources, so both
 * Dispose methods are empty.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using Dalvevio.Unity.Audio;

	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

	public class ExciteAudienceAction : IExecutableTutorialAction {
		private readonly float mBaseExcitementlevel;

		public ExciteAudienceAction(float baseExcitementlevel) {
			this.mBaseExcitementlevel = baseExcitementlevel;
		}

		public void Dispose() {
		}


		public void Execute() {
			Mission.State.BattleStateEventMessagingSystem.Instance.SendMessage(new Mission.State.BattleStateInterpreter.TutorialStartedEvent(this.mBaseExcitementlevel));
		}
	}

	public class AudienceAction : IExecutableTutorialAction {
		private readonly AudienceTutorialAction.AudienceMethods mAction;

		public AudienceAction(AudienceTutorialAction.AudienceMethods action) {
			this.mAction = action;
		}

		public void Dispose() {
		}


		public void Execute() {
			var audience = AudienceFactory.Instance;

			// Any method value not listed here is silently ignored.
			switch (this.mAction) {
				case AudienceTutorialAction.AudienceMethods.Cheer:
					audience.Cheer();
					break;
				case AudienceTutorialAction.AudienceMethods.EndlessCheer:
					audience.EndlessCheer();
					break;
				case AudienceTutorialAction.AudienceMethods.StopEndless:
					audience.StopEndless();
					break;
			}
		}
	}
}
