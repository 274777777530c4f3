/*
 * Drives the meta tutorial's UI steps. It opens the name-change dialog, prefilled with the Steam
 * persona name when Steam is available. The chosen name is sent both to the server adapter and to
 * the local account metadata. It can also close the shop scene and open the coupon scene.
 * MetaGameplayInstance must be assigned before the name dialog completes.
 */
using RENSAREN.Client.Interfaces.GamingPlatform;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;

namespace RENSAREN.Client.Metagameplay
{
    public class MetaTutorialUserInterfaceController : IMetaTutorialUserInterfaceController
    {
        private readonly IGamingPlatformDataProvider mGamingPlatformDataProvider;
        private readonly IMetaUserinterfaceController mUiController;
        private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunication;
        private readonly IMetagameplayUserinterfaceFactory mMetaUiFactory;
        public IMetaGameplayInstance MetaGameplayInstance { get; set; }

        public MetaTutorialUserInterfaceController(IGamingPlatformDataProvider gamingPlatformDataProvider, IMetaUserinterfaceController uiController, IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter, IMetagameplayUserinterfaceFactory metaUiFactory)
        {
            mGamingPlatformDataProvider = gamingPlatformDataProvider;
            mUiController = uiController;
            mMetaGameplayCommunication = metaGameplayCommunicationAdapter;
            mMetaUiFactory = metaUiFactory;
        }

        public void ShowNameChangeDialog(ulong closeTrigger)
        {
            // The dialog starts with an empty name when Steam is unavailable.
            string name = string.Empty;
            if (mGamingPlatformDataProvider.IsSteamAvailable)
            {
                // The cast requires the provider to implement ISteamDataProvider whenever
                // IsSteamAvailable is true; otherwise it throws an InvalidCastException.
                ISteamDataProvider steamDataProvider = (ISteamDataProvider)mGamingPlatformDataProvider;
                name = steamDataProvider.GetPersonaName();
            }
            mUiController.ShowNameChangeDialog(OnAccountInitialized, name, closeTrigger);
        }

        private void OnAccountInitialized(string name)
        {
            mMetaGameplayCommunication.UpdateAccountName(name);
            MetaGameplayInstance.AccountMetaDataController.UpdateAccountName(name);
        }
        
        public void CloseShop()
        {
            mMetaUiFactory.Destroy<UserInterface.ShopScene.ShopSceneLogic>();
        }

        public void OpenCouponScene()
        {
            // The empty callback means nothing runs when the coupon scene closes.
            mUiController.OpenCouponScene(() =>{});
        }
    }
}
