/*
 * Tutorial action that opens the coupon scene through the tutorial UI controller and then fires
 * the trigger id from its tutorial action data on the given element.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;
	using RENSAREN.Core.Compability.Interfaces.Trigger;
	using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

	public class OpenCouponSceneAction : IExecutableTutorialAction {
		private readonly IMetaTutorialUserInterfaceController mUiController;

		private readonly OpenCouponSceneTutorialAction mAction;

		private readonly ITriggerableElement mElement;

		public OpenCouponSceneAction(IMetaTutorialUserInterfaceController uiController, OpenCouponSceneTutorialAction action, ITriggerableElement element) {
			this.mUiController = uiController;
			this.mAction = action;
			this.mElement = element;
		}

		public void Dispose() {
		}


		public void Execute() {
			this.mUiController.OpenCouponScene();
			// The trigger fires in the same Execute call, right after the open request returns, so
			// listeners see it after the scene was requested.
			this.mElement.Fire(this.mAction.TriggerId);
		}
	}
}
