/*
 * Shows the rate-game dialog only when both the configuration and the platform allow it, the
 * player has not yet rated the game, and there are fewer seen than triggered rate-dialog
 * achievements. Otherwise the step finishes at once.
 */
using System;
using System.Linq;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class CheckAndShowRateGameDialogStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // Example: with 3 triggered and 3 seen achievements the counts are equal, so the
            // dialog is skipped; with 3 triggered and 2 seen it is shown.
            if (!context.BaseConfiguration.IsRateDialogueEnabled
                || !context.RuntimePlatform.IsRateDialogueEnabled
                || context.MetaGameplayInstance.AccountMetaDataController.HasAlreadyRatedTheGame
                || context.MetaGameplayInstance.AccountMetaDataController.SeenRateDialogueAchievements.Count() >=
                context.MetaGameplayInstance.AccountMetaDataController.TriggeredRateDialogueAchievements.Count())
            {
                finished();
                return;
            }
            context.MetaUserInterfaceController.ShowRateGameDialogue(finished);
        }
    }
}
