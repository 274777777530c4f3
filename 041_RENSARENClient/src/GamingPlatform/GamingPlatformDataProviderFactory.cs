/*
 * Provides a default gaming platform data provider whose IsSteamAvailable always returns false;
 * the factory class has no members.
 */
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.GamingPlatform
{
    public class GamingPlatformDataProviderFactory
    {

    }

    public class DefaultDataProvider : IGamingPlatformDataProvider
    {
        public bool IsSteamAvailable
        {
            get { return false; }
        }
    }
}
