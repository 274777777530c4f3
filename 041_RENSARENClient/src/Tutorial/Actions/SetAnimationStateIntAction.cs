/*
 * Tutorial action that forwards a character template id, an animator parameter name and an integer
 * value to the mission tutorial action receiver. ToString lists the raw values for log output.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Tutorial;

	public class SetAnimationStateIntAction : IExecutableTutorialAction {
		private readonly IMissionTutorialActionReceiver mMissionTutorialActions;

		private readonly ulong mCharacterTemplateId;

		private readonly string mParameter;

		private readonly int mValue;

		public SetAnimationStateIntAction(IMissionTutorialActionReceiver missionTutorialActions, ulong characterTemplateId, string parameter, int value) {
			this.mMissionTutorialActions = missionTutorialActions;
			this.mCharacterTemplateId = characterTemplateId;
			this.mParameter = parameter;
			this.mValue = value;
		}

		public void Dispose() {
		}


		public void Execute() {
			// The outcome depends on the receiver supplied: InvalidMissionTutorialActionReceiver
			// throws, while MissionTutorialActionReceiver logs and returns if no entity matches.
			this.mMissionTutorialActions.SetAnimationStateInt(this.mCharacterTemplateId, this.mParameter, this.mValue);
		}

		public override string ToString() {
			return $"SetAnimationStateIntAction(templateId: {this.mCharacterTemplateId}, parameter: \"{this.mParameter}\", value: {this.mValue})";
		}
	}
}
