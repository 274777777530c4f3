/*
 * Shows the coupon scene when the achievement tied to the BiWeekly_0_Category feature unlock is
 * complete but not yet claimed. The achievement is claimed when the scene closes, and the step
 * then finishes. In every other case the step finishes at once without showing anything.
 */
using System;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Transitioning;

namespace RENSAREN.Client.Transitioning.MainMenu
{
    public class CheckAndShowCouponSceneStep : ANonLoadingTransitioningStep<EnterMainMenuTransitionContext>
    {
        public override void Execute(EnterMainMenuTransitionContext context, Action finished)
        {
            // Finds the feature-unlock requirement whose ID matches the enum value cast to int;
            // null means no such requirement exists in static data.
            var categoryFeatureUnlockRewards = context.StaticData.StaticMetagameplayData.AchievementFeatureUnlockRequirementData.FirstOrDefaultAotCompatible(a => a.ID == (int)EFeatureUnlock.BiWeekly_0_Category);

            if (categoryFeatureUnlockRewards != null)
            {
                var achievement =
                    context.MetaGameplayInstance.AchievementServiceAdapter.GetAchievement(categoryFeatureUnlockRewards.UnlockOnAchievement);

                // All three conditions are required: the achievement exists, it is complete, and
                // it has not been claimed. Otherwise the code falls through to finishing straight
                // away.
                if (achievement != null && achievement.IsComplete && !achievement.IsClaimed)
                {
                    // The claim is asynchronous and its errors are only logged as warnings, so a
                    // failed claim does not block the transition.
                    Action claimAction = () =>
                        context.MetaGameplayViewmodelFactory.ClientAchievementClaimHandler.ClaimAchievement(achievement)
                            .OnError(
                                p =>
                                    Logger.Warning(
                                        "CheckAndShowCouponSceneStep.Execute(ClaimAction): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}",
                                        p.Error.GetType(), p.Error.Message, p.Error.StackTrace));

                    // Combining the delegates makes the scene's callback run claimAction first and
                    // finished second, in that order.
                    context.MetaUserInterfaceController.OpenCouponScene(claimAction + finished);

                    // Returning here keeps finished from being called twice; the coupon scene's
                    // callback calls it instead.
                    return;
                }
            }

            finished.Invoke();
        }
    }
}
