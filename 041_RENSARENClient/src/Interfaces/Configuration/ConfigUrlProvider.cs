/*
 * Converts the configured account service address into an absolute Uri once, at construction, and
 * exposes it read-only, so a bad address fails when the provider is built.
 */
using System;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public class ConfigUrlProvider
    {
        public Uri AccountServiceUrl { get; private set; }

        public ConfigUrlProvider(BaseConfiguration config)
        {
            Initialize(config);
        }

        private void Initialize(BaseConfiguration config)
        {
            AccountServiceUrl = GetAccountServiceUrl(config);
        }

        private static Uri GetAccountServiceUrl(BaseConfiguration config)
        {
            // A relative address such as "api/accounts" throws UriFormatException here.
            var accountServiceUrl = new Uri(config.AccountServiceAddress,
                UriKind.Absolute);

            return accountServiceUrl;
        }
    }
}
