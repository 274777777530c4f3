/*
 * Shows the full main menu and reports completion at once, so the queue moves on without waiting.
 */
namespace RENSAREN.Client.Transitioning.MainMenu {
	using System;

	public class ShowMainMenuStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext> {
		public override void Execute(EnterMainMenuTransitionContext context, Action finished) {
			context.MetaUserInterfaceController.ShowMainMenuFull();
			finished();
		}
	}
}
