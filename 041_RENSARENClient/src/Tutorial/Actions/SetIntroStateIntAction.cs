/*
 * Tutorial action that forwards a parameter name and an integer value to the mission tutorial
 * action receiver, which applies them to the intro camera's animator; no character is involved.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Tutorial;

	public class SetIntroStateIntAction : IExecutableTutorialAction {
		private readonly IMissionTutorialActionReceiver mMissionTutorialActions;

		private readonly string mParameter;

		private readonly int mValue;

		public SetIntroStateIntAction(IMissionTutorialActionReceiver missionTutorialActions, string parameter, int value) {
			this.mMissionTutorialActions = missionTutorialActions;
			this.mParameter = parameter;
			this.mValue = value;
		}

		public void Dispose() {
		}


		public void Execute() {
			this.mMissionTutorialActions.SetIntroStateInt(this.mParameter, this.mValue);
		}

		public override string ToString() {
			return $"SetIntroStateIntAction(parameter: \"{this.mParameter}\", value: {this.mValue})";
		}
	}
}
