/*
 * Tutorial action that shows the name change dialog and passes it a trigger id for closing.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

	public class OpenNameChangeWindowAction : IExecutableTutorialAction {
		private readonly IMetaTutorialUserInterfaceController mUiController;

		private readonly ulong mCloseTrigger;

		public OpenNameChangeWindowAction(IMetaTutorialUserInterfaceController uiController, ulong closeTrigger) {
			this.mUiController = uiController;
			this.mCloseTrigger = closeTrigger;
		}

		public void Dispose() {
		}


		public void Execute() {
			this.mUiController.ShowNameChangeDialog(this.mCloseTrigger);
		}

		public override string ToString() {
			// IdToString looks up the number among the TutorialTriggerIds, so log output shows a
			// readable id instead of a raw ulong.
			return $"OpenNameChangeWindowAction(closeTrigger: {mCloseTrigger.IdToString(typeof(GameLogicIDs.TutorialTriggerIds))})";
		}
	}
}
