/*
 * Connects account sessions to TStore billing, using the configured app id and a callback receiver
 * found in the loaded scene.
 */
using Dalvevio.AccountSystem.Client;
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Client.ExternalServices.TStore;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.RuntimePlatforms;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.RuntimePlatforms
{
	public class TStoreAndroid : IAndroidStore
	{
		public void OnAccountSystemSessionReceived(IAccountSystemSession session, BaseConfiguration baseConfiguration)
		{
			Logger.Info("TStoreAndroid.OnAccountSystemSessionReceived(): ");
			TStoreClientFactory clientFactory = new TStoreClientFactory();
			// FindObjectOfType returns the first active TStoreCallbackReceiver in the scene, or
			// null if none exists. The client is built from that receiver and the configured
			// TStoreAppId.
			ITstoreClient tstoreClient = clientFactory.Initialize(UnityEngine.Object.FindObjectOfType<TStoreCallbackReceiver>(),
			                                                      baseConfiguration.TStoreAppId);
			session.AssociateWithTStore(tstoreClient);

			// Pending purchases are finalized only after the TStore client is attached to the
			// session.
			session.PurchaseService.FinalizeAll();
		}

		/// <summary>
		/// No configuration work is needed for this store, so the method is empty.
		/// </summary>
		public void OnConfigurationLoaded(BaseConfiguration baseConfiguration)
		{
		}
	}
}
