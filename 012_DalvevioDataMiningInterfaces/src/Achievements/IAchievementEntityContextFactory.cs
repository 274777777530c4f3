/*
 * Builds an achievement entity context for one account id from a utilities factory, an achievement
 * receiver and a logger.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using Dalvevio.Core.Compatibility.Diagnostic;
    using Dalvevio.Core.Compatibility.Polling;

    internal interface IAchievementEntityContextFactory
    {
        IAchievementEntityContext Create(
                string accountId,
                IUtilitiesFactory utilitiesFactory,
                IAchievementReceiver achievementReceiver,
                ILogger logger);
    }
}
