/*
 * Disposes the loading screen manager and finishes at once.
 */
using System;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class CloseLoadingScreenStep: ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // Disposal is how the loading screen is closed here, so later steps cannot reuse this
            // manager.
            context.LoadingScreenManager.Dispose();
            finished();
        }
    }
}
