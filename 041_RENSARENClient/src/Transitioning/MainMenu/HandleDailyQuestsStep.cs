/*
 * Processes daily quest updates during preload and keeps the boolean result. Execute then opens
 * the daily quest overview if that result is true, if a special notification is flagged, or if any
 * daily quest is completed. If preload ended in an error, the step logs it and finishes without
 * showing the overview.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Transitioning;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class HandleDailyQuestsStep : ITransitionStep<EnterMainMenuTransitionContext>
    {
        private readonly IInstrumentation mInstrumentation;
        /// <summary>
        /// Filled by Preload from ProcessUpdates and read by Execute, which checks its Error and
        /// Value.
        /// </summary>
        private readonly Promise<bool> mPreloadResult = new Promise<bool>(false);

        public HandleDailyQuestsStep(IInstrumentation instrumentation)
        {
            mInstrumentation = instrumentation;
        }

        public void Dispose()
        {
        }

        public IPromise<Nothing> Preload(EnterMainMenuTransitionContext context)
        {
            mInstrumentation.StartTimeScope("MainMenu.DailyQuestPreload");
            // The update result is forwarded into mPreloadResult, and the instrumentation scope is
            // stopped when the result arrives.
            return context.MetaGameplayInstance.DailyQuestController.ProcessUpdates()
                .ForwardTo(mPreloadResult, v => v)
                .ForwardToNothing(result => mInstrumentation.StopTimeScope("MainMenu.DailyQuestPreload"));
        }

        public void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // An errored preload is logged and ends the step, so Value is never read in that case.
            if (mPreloadResult.Error != null)
            {
                Logger.Error("MetaUserinterfaceController.HandleDailyQuests(): {0}", mPreloadResult.Error);
                finished();
                return;
            }
            // Any one of the three conditions is enough. For example, no updates, no special
            // notification and 2 completed quests still opens the overview, which then receives
            // finished.
            if (mPreloadResult.Value
                || context.DailyQuestOverviewViewModel.SpecialNotification.Value
                || context.DailyQuestOverviewViewModel.CompletedDailyQuests.Value > 0)
                context.MetaUserInterfaceController.OpenDailyQuestOverview(finished);
            else
                finished();
        }
    }
}
