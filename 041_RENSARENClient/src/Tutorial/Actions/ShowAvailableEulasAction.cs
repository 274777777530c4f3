/*
 * Tutorial action that shows the configured EULA files in a dynamic window, or fires its trigger
 * straight away when none are configured. The file list comes from a comma-separated configuration
 * string. The window data starts at index 0 and also carries the trigger id and the window
 * controller.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Configuration;
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.Core.Compability.Interfaces.Trigger;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
	using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

	public class ShowAvailableEulasAction : IExecutableTutorialAction {
		private readonly IDynamicWindowController mDynamicWindowController;

		private readonly ShowAvailableEulasTutorialAction mAction;

		private readonly ITriggerableElement mElement;

		private readonly BaseConfiguration mConfiguration;

		public ShowAvailableEulasAction(IDynamicWindowController dynamicWindowController, ShowAvailableEulasTutorialAction action, ITriggerableElement element, BaseConfiguration configuration) {
			this.mDynamicWindowController = dynamicWindowController;
			this.mAction = action;
			this.mElement = element;
			this.mConfiguration = configuration;
		}

		public void Dispose() {
		}


		public void Execute() {
			var pendingEulasFiles = new EulaWindowData {
													TriggerId = this.mAction.TriggerId,
													EulaIndex = 0,
													AvailableEulas = mConfiguration.EulaFiles.Split(','),
													WindowController = this.mDynamicWindowController
												};
			// Split on an empty string returns one empty entry, so the length test alone never
			// catches that case. For example, "" splits to [""], fails the empty check, and the
			// trigger fires instead.
			if (pendingEulasFiles.AvailableEulas.Length > 0 && !string.IsNullOrEmpty(pendingEulasFiles.AvailableEulas[0])) {
				// Value is read immediately rather than in a Then callback, unlike
				// OpenWindowAction.
				this.mDynamicWindowController.CreateDynamicWindow(GameLogicIDs.DynamicWindowIds.EulaWindow, pendingEulasFiles, this.mElement).Value.Show();
			} else {
				this.mElement.Fire(this.mAction.TriggerId);
			}
		}
	}
}
