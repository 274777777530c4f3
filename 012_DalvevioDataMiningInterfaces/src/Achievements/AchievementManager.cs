/*
 * Sends grant and revoke achievement commands through an INetworkSender. The public constructor
 * reads ServerId from the statistics configuration and chooses the sender by matching the
 * configured NetworkSender string against the full type names of NullNetworkSender and
 * HttpNetworkSender; any other value throws. Each command method wraps a single GameEvent named
 * GrantAchievementCommand or RevokeAchievementCommand. The event carries an "Alias" or a "FullId"
 * entry and targets an account or a character, and the method returns the bool from TrySend.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.DataMining.Interfaces.Statistics;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    public sealed class AchievementManager : IAchievementManager
    {
        internal INetworkSender NetworkSender { get; private set; }

        internal string ServerId { get; private set; }

        
        /// <summary>
        /// Takes the sender and server id directly, bypassing the configuration lookup.
        /// </summary>
        internal AchievementManager(INetworkSender networkSender, string serverId)
        {
            NetworkSender = networkSender;
            ServerId = serverId;
        }

        
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        public AchievementManager(IStatisticSenderEnvironment environment)
        {
            // Both the environment and its StatisticsSenderConfiguration must be non-null. If
            // either is missing, ArgumentNullException is thrown before any property is set.
            if (environment == null)
            {
                throw new ArgumentNullException("environment");
            }
            if (environment.StatisticsSenderConfiguration == null)
            {
                throw new ArgumentNullException("environment.StatisticsSenderConfiguration");
            }

            ServerId = environment.StatisticsSenderConfiguration.ServerId;

            SetNetworkSender(environment);
        }

       
        [SuppressMessage(
            "Microsoft.Naming",
            "CA2204:Literals should be spelled correctly",
            MessageId = "NetworkSender",
            Justification = "NetworkSender is the class name")]
        private void SetNetworkSender(IStatisticSenderEnvironment environment)
        {
            // Uses an exact string comparison with the type's FullName, so the configured value
            // must be the namespace-qualified name with matching case.
            if (environment.StatisticsSenderConfiguration.NetworkSender == typeof(NullNetworkSender).FullName)
            {
                NetworkSender = new NullNetworkSender { Logger = environment.Logger };
            }
            else if (environment.StatisticsSenderConfiguration.NetworkSender == typeof(HttpNetworkSender).FullName)
            {
                HttpNetworkSenderConfiguration httpNetworkSenderConfiguration =
                    environment.HttpNetworkSenderConfiguration;

                // The HTTP sender gets a WebClient built over the environment's WebRequestFactory,
                // along with the environment's logger and its HttpNetworkSenderConfiguration.
                WebClient httpClient = new WebClient(
                    new WebClientImpl(environment.WebRequestFactory));

                NetworkSender = new HttpNetworkSender(
                    environment.Logger,
                    httpClient,
                    httpNetworkSenderConfiguration);
            }
            else
            {
                // The message gives the rejected value, then the two accepted type names, and
                // names the configuration section type.
                throw new InvalidConfigurationException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "{3} section NetworkSender attribute value '{0}' is not supported. Use '{1}' or '{2}'.",
                        environment.StatisticsSenderConfiguration.NetworkSender,
                        typeof(HttpNetworkSender).FullName,
                        typeof(NullNetworkSender).FullName, typeof(StatisticsSenderConfiguration).FullName));
            }
        }

        public bool GrantAchievementForAccount(string accountId, string alias)
        {
            // Only AccountId is set on the event. The character variants set CharacterId instead,
            // and that is the only difference between them.
            return NetworkSender.TrySend(new[] {
                new GameEvent("GrantAchievementCommand", new Dictionary<string, object> {
                    {"Alias", alias}
                }) {AccountId = accountId}});
        }

        public bool GrantAchievementForCharacter(string characterId, string alias)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("GrantAchievementCommand", new Dictionary<string, object> {
                    {"Alias", alias}
                }) {CharacterId = characterId}});
        }

        public bool RevokeAchievementForAccount(string accountId, string alias)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("RevokeAchievementCommand", new Dictionary<string, object> {
                    {"Alias", alias}
                }) {AccountId = accountId}});
        }

        public bool RevokeAchievementForCharacter(string characterId, string alias)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("RevokeAchievementCommand", new Dictionary<string, object> {
                    {"Alias", alias}
                }) {CharacterId = characterId}});
        }
        
        /// <summary>
        /// The obsolete overloads send the numeric type under "FullId" instead of "Alias" and are
        /// otherwise the same as the alias versions.
        /// </summary>
        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public bool GrantAchievementForAccount(string accountId, long achievementType)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("GrantAchievementCommand", new Dictionary<string, object> {
                    {"FullId", achievementType}
                }) {AccountId = accountId}});
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public bool GrantAchievementForCharacter(string characterId, long achievementType)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("GrantAchievementCommand", new Dictionary<string, object> {
                    {"FullId", achievementType}
                }) {CharacterId = characterId}});
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public bool RevokeAchievementForAccount(string accountId, long achievementType)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("RevokeAchievementCommand", new Dictionary<string, object> {
                    {"FullId", achievementType}
                }) {AccountId = accountId}});
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public bool RevokeAchievementForCharacter(string characterId, long achievementType)
        {
            return NetworkSender.TrySend(new[] {
                new GameEvent("RevokeAchievementCommand", new Dictionary<string, object> {
                    {"FullId", achievementType}
                }) {CharacterId = characterId}});
        }
    }
}
