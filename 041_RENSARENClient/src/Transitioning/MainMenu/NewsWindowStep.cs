/*
 * Builds the news window view model during preload and times that preload under an instrumentation
 * scope. During execution it either hands the window and the finish callback to the UI controller,
 * or it finishes at once. Preload must run before Execute, because Execute reads the view model
 * that only Preload creates.
 */
namespace RENSAREN.Client.Transitioning.MainMenu {
	using System;

	using Dalvevio.Core.Compatibility.Promises;

	using RENSAREN.Client.Interfaces.Instrumentations;
	using RENSAREN.Client.Interfaces.Transitioning;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

	public class NewsWindowStep : ITransitionStep<EnterMainMenuTransitionContext> {
		private readonly IInstrumentation mInstrumentation;

		private INewsWindowViewModel mViewModel;

		public NewsWindowStep(IInstrumentation instrumentation) {
			this.mInstrumentation = instrumentation;
		}

		public void Dispose() {
		}


		public IPromise<Nothing> Preload(EnterMainMenuTransitionContext context) {
			mViewModel = context.MetaGameplayViewmodelFactory.CreateNewsWindowViewModel();

			IDisposable preloadTimeWatcher = mInstrumentation.StartTimeScope($"MainMenu.NewsPreload");
			return this.mViewModel.Preload().Then(p => {
				this.mInstrumentation.StopTimeScope($"MainMenu.NewsPreload");
				preloadTimeWatcher.Dispose();
			});
		}

		public void Execute(EnterMainMenuTransitionContext context, Action finished) {
			if (this.mViewModel.ShouldShowNewsWindow) {
				// The finished callback is passed on, so the step queue advances only when the UI
				// controller invokes it, which may be after the player closes the news window.
				context.MetaUserInterfaceController.ShowNewsWindow(this.mViewModel, finished);
			} else {
				finished();
			}
		}
	}
}
