/*
 * Tutorial action that creates a dynamic window asynchronously and shows it once creation
 * resolves. Dispose may arrive before or after that moment. The disposed flag and the stored
 * window together cover both cases: a window that resolves after disposal is disposed without
 * being shown, and one already shown is disposed directly.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using Dalvevio.Core.Compatibility.Promises;

	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Core.Compability.Interfaces.Trigger;
	using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

	public class OpenWindowAction : IExecutableTutorialAction {
		private readonly ulong mWindowId;
		private readonly ulong mDataId;
		private readonly IDynamicWindowController mDynamicWindowController;
		private readonly ITriggerableElement mTriggerableElement;
		private IDynamicWindowScene mOpenedWindow;
		private bool mDisposed;

		public OpenWindowAction(ulong windowId, ulong dataId, IDynamicWindowController dynamicWindowController, ITriggerableElement triggerableElement) {
			this.mWindowId = windowId;
			this.mDataId = dataId;
			this.mDynamicWindowController = dynamicWindowController;
			this.mTriggerableElement = triggerableElement;
		}

		/// <summary>
		/// If the window promise has not resolved yet, the window is disposed as soon as it
		/// is created.
		/// </summary>
		public void Dispose() {
			this.mDisposed = true;
			if (this.mOpenedWindow != null) {
				this.mOpenedWindow.Dispose();
			}
		}


		public void Execute() {
			// Then hands ShowWindow the resolved promise itself, not the window, so ShowWindow
			// reads the window from its Value.
			this.mDynamicWindowController.CreateDynamicWindow(this.mWindowId, this.mDataId, this.mTriggerableElement).Then(this.ShowWindow);
		}

		private void ShowWindow(IPromise<IDynamicWindowScene> window) {
			// Stored before the disposed check, so a Dispose that arrives after this point can
			// still reach the window through the field.
			this.mOpenedWindow = window.Value;
			if (this.mDisposed) {
				this.mOpenedWindow.Dispose();
				return;
			}
			this.mOpenedWindow.Show();
		}

		public override string ToString() {
			// Both ids are rendered as names from their own id sets for logging.
			return $"OpenWindowAction(windowId: {this.mWindowId.IdToString(typeof(GameLogicIDs.DynamicWindowIds))}, dataId: {this.mDataId.IdToString(typeof(GameLogicIDs.DynamicWindowDataIds))})";
		}
	}
}
