/*
 * Receives the base configuration when it loads, and again together with an account system
 * session.
 */
using Dalvevio.AccountSystem.Client;
using RENSAREN.Client.Interfaces.Configuration;

namespace RENSAREN.Client.Interfaces.RuntimePlatforms
{
    public interface IAndroidStore
    {
        void OnAccountSystemSessionReceived(IAccountSystemSession session, BaseConfiguration baseConfiguration);
        void OnConfigurationLoaded(BaseConfiguration baseConfiguration);
    }
}
