/*
 * Stands in for a Steam controller: Dispose does nothing, and the data provider is one
 * DefaultDataProvider created with the instance and returned on every read.
 */
using RENSAREN.Client.GamingPlatform;
using RENSAREN.Client.Interfaces.RuntimePlatforms;

namespace RENSAREN.Client.RuntimePlatforms
{
    public class NullSteamController : ISteamController
    {
        private readonly DefaultDataProvider mDefaultGamingPlatformDataProvider = new DefaultDataProvider();

        public void Dispose()
        {
        }

        public Interfaces.GamingPlatform.IGamingPlatformDataProvider GamingPlatformDataProvider
        {
            get { return mDefaultGamingPlatformDataProvider; }
        }
    }
}
