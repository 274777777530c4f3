/*
 * Builds an AchievementEntityContext for one account and wires its retrieval function to the
 * receiver's GetAccountAchievements. The context starts from DateTime.MinValue, so its first poll
 * asks for every achievement of the account. RetrieveModifiedAchievementsFunc wraps the receiver's
 * promise in a new one that is resolved on both success and failure, so the polling side never
 * sees an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Polling;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class AchievementEntityContextFactory : IAchievementEntityContextFactory
    {
        public IAchievementEntityContext Create(string accountId, IUtilitiesFactory utilitiesFactory,
                                                IAchievementReceiver achievementReceiver, ILogger logger)
        {
            logger.Debug("Creating AchievementEntityContext for entity {0}", accountId);
            return new AchievementEntityContext(
                utilitiesFactory,
                initialDate =>
                RetrieveModifiedAchievementsFunc(accountId, achievementReceiver, logger, initialDate),
                DateTime.MinValue, logger);
        }

        internal static IPromise<IEnumerable<Achievement>> RetrieveModifiedAchievementsFunc(string accountId,
                                                                                            IAchievementReceiver achievementReceiver,
                                                                                            ILogger logger,
                                                                                            DateTime modifiedSince)
        {
            Promise<IEnumerable<Achievement>> result = new Promise<IEnumerable<Achievement>>(false);
            achievementReceiver.GetAccountAchievements(accountId, modifiedSince)
                .Then(
                    p =>
                        {
                            logger.Debug(
                                "Achievements pool yielded {0} updated achievements.",
                                p.Value.Count());
                            result.Set(p.Value);
                        })
                .OnError(
                    p =>
                        {
                            logger.Error(
                                "Achievement poll failed: {0} ({1})",
                                p.Error.GetType().Name,
                                p.Error.Message);
                            // A failed poll resolves with an empty array instead of an error. The
                            // cache then sees no items, its LatestModificationTime stays put, and
                            // the next poll repeats the same modifiedSince.
                            result.Set(new Achievement[0]);
                        });
            return result;
        }
    }
}
