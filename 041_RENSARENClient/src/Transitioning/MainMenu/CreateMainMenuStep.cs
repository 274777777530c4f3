/*
 * Builds the main menu from the rotation information that was stored on the context during
 * preload, then finishes at once.
 */
using System;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class CreateMainMenuStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // RotationInformation is null if the champion rotation preload has not set it.
            context.MetaUserInterfaceController.CreateMainMenu(context.RotationInformation);
            finished.Invoke();
        }
    }
}
