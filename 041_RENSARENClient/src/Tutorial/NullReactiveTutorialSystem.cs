/*
 * Tutorial system that drops every fired trigger, accepts every trigger id, reports no savepoint
 * flags and ignores the action receiver. It still passes loading, cleanup and disposal on to its
 * trigger controller.
 */
namespace RENSAREN.Client.Tutorial {
	using System;

	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

	public class NullReactiveTutorialSystem : IReactiveTutorialSystem {
		private readonly ITutorialTriggerController mTriggerController;

		private readonly ulong mSavepointToLoad;

		public NullReactiveTutorialSystem(ITutorialTriggerController triggerController, ulong savepointToLoad) {
			this.mTriggerController = triggerController;
			this.mSavepointToLoad = savepointToLoad;
		}

		public void Fire(ulong triggerId) {
		}

		public void Fire(ulong triggerId, object context) {
		}


		public void Load(ulong savePoint, Action onFinishedCallback) {
			// The savepoint argument is ignored; the savepoint fixed at construction is always
			// loaded, and the same holds for the overload without a callback.
			this.mTriggerController.Load(this.mSavepointToLoad, onFinishedCallback);
		}

		public void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver) {
		}

		public bool HasSavepointFlag(TutorialTriggerFlag flag) {
			return false;
		}

		public bool DoesAccept(ulong triggerId) {
			// Accepts everything even though Fire does nothing, so callers see triggers accepted
			// and then dropped.
			return true;
		}

		public void Cleanup() {
			this.mTriggerController.Cleanup();
		}

		public void Load(ulong savePoint) {
			this.mTriggerController.Load(this.mSavepointToLoad);
		}

		public void Dispose() {
			this.mTriggerController.Dispose();
		}
	}
}
