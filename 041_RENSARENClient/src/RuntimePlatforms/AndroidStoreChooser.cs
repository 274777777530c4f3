/*
 * Picks the Android app store implementation from the configuration.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.RuntimePlatforms
{
	public class AndroidStoreChooser
	{
		public IAndroidStore GetAndroidStore(BaseConfiguration config)
		{
			// A null or empty TStoreAppId selects Google Play; any other value, such as "abc",
			// selects TStore.
			if (string.IsNullOrEmpty(config.TStoreAppId))
			{
				Logger.Info("AndroidStoreChooser.GetAndroidStore(): Choosing Google Play Store");
				return new GooglePlayAndroid();
			}
			else
			{
				Logger.Info("AndroidStoreChooser.GetAndroidStore(): Choosing TStore");
				return new TStoreAndroid();
			}
		}
	}
}
