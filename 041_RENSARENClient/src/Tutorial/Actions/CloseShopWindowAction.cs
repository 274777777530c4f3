/*
 * Tutorial action that asks the tutorial UI controller to close the shop; it holds no resources,
 * so Dispose does nothing.
 */
namespace RENSAREN.Client.Tutorial.Actions {
	using RENSAREN.Client.Interfaces.Metagameplay;
	using RENSAREN.Client.Interfaces.Tutorial;

	public class CloseShopWindowAction : IExecutableTutorialAction {
		private readonly IMetaTutorialUserInterfaceController mUiController;

		public CloseShopWindowAction(IMetaTutorialUserInterfaceController uiController) {
			this.mUiController = uiController;
		}

		public void Dispose() {
		}


		public void Execute() {
			this.mUiController.CloseShop();
		}
	}
}
