/*
 * Connects account sessions to Google Play in-app billing and turns on detailed billing logs when
 * the configuration asks for them.
 */
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using Dalvevio.AccountSystem.Client;
using Dalvevio.Unity.ExternalServices.InAppBillingAndroid;

namespace RENSAREN.Client.RuntimePlatforms
{
	public class GooglePlayAndroid : IAndroidStore
	{
		public void OnAccountSystemSessionReceived(IAccountSystemSession session, BaseConfiguration baseConfiguration)
		{
			string publicKey = baseConfiguration.GooglePurchaseKey;
			var googleAccess = new GooglePuginAdapter();
			// The adapter is initialized with the configured public key and enabled before it is
			// attached to the session.
			googleAccess.Initialize(publicKey);
			googleAccess.Enable();
			session.AssociateWithGoogle(googleAccess);

			// Pending purchases are finalized only after the Google billing client is attached to
			// the session.
			session.PurchaseService.FinalizeAll();
		}

		public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
		{
			// Turns plugin logging on or off from the AndroidLogDetailedIAP flag.
			GoogleIAB.enableLogging(baseConfiguration.AndroidLogDetailedIAP);
		}
	}
}
