/*
 * Builds the achievement service, either as FakeAchievementService or as the networked
 * AchievementService, logging which one is created.
 */
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.DataMining.Interfaces.Achievements;
using System;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public static class AchievementServiceFactory
    {
        public static IAchievementService CreateFakeService()
        {
            Logger.Info("AchievementServiceFactory.CreateFakeService(): Creating Achievement Service (Fake).");
            return new FakeAchievementService();
        }

        public static IAchievementService CreateRealService(
            string serviceUrl,
            long updateInterval,
            IWebRequestFactory webRequestFactory,
            ISynchronizationContext synchronizationContext)
        {
            Logger.Info("AchievementServiceFactory.CreateRealService(): Creating Achievement Service.");

            // The Uri constructor throws on a malformed or null address, so a bad setting fails
            // here at creation.
            var url = new Uri(serviceUrl);
            // An interval of zero or less becomes null; otherwise it is read as milliseconds, so
            // 30000 gives a 30 second TimeSpan.
            var targetInterval = updateInterval <= 0 ? (TimeSpan?)null : TimeSpan.FromMilliseconds(updateInterval);

            return new AchievementService(url,
                targetInterval,
                webRequestFactory,
                synchronizationContext,
                new RENSAREN.Core.Compability.LoggerAdapter(Logger.LoggerInstance));
        }
    }
}
