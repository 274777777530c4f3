/*
 * Fires two reactive tutorial triggers, identified by numeric ID, on entering the main menu and
 * then finishes at once.
 */
using System;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class EnterMainMenuTutorialTriggersStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // Triggers fire in this order, before finished is called.
            context.ReactiveTutorialSystem.Fire(1443806ul);
            context.ReactiveTutorialSystem.Fire(1443794ul);
            finished.Invoke();
        }
    }
}
