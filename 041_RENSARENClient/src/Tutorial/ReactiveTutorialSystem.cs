/*
 * Tutorial system that forwards every call unchanged to its trigger controller, with no state or
 * checks of its own. Acceptance, loading, flags and savepoints are all decided by the controller.
 * Dispose also disposes the controller, so the controller's lifetime ends with this object.
 * NullReactiveTutorialSystem implements the same interface, but it drops triggers and always loads
 * a fixed savepoint where this class forwards them.
 */
namespace RENSAREN.Client.Tutorial {
	using System;

	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

	public class ReactiveTutorialSystem : IReactiveTutorialSystem {
		private readonly ITutorialTriggerController mTriggerController;

		public ReactiveTutorialSystem(ITutorialTriggerController triggerController) {
			this.mTriggerController = triggerController;
		}

		public void Fire(ulong triggerId) {
			this.mTriggerController.Fire(triggerId);
		}


		public void Load(ulong savePoint, Action onFinishedCallback) {
			// The callback goes to the controller, which decides when it runs.
			this.mTriggerController.Load(savePoint, onFinishedCallback);
		}

		public void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver) {
			// The receiver is stored by the controller, not here, so later mission tutorial
			// actions reach whichever receiver was set last.
			this.mTriggerController.Set(missionTutorialActionReceiver);
		}

		public bool HasSavepointFlag(TutorialTriggerFlag flag) {
			return this.mTriggerController.HasSavepointFlag(flag);
		}

		public void Fire(ulong triggerId, object context) {
			this.mTriggerController.Fire(triggerId, context);
		}

		public bool DoesAccept(ulong triggerId) {
			return this.mTriggerController.DoesAccept(triggerId);
		}

		public void Cleanup() {
			this.mTriggerController.Cleanup();
		}

		public void Load(ulong savePoint) {
			this.mTriggerController.Load(savePoint);
		}


		public void Dispose() {
			this.mTriggerController.Dispose();
		}
	}
}
