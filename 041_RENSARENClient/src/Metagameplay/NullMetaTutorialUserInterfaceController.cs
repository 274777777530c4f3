/*
 * Fills the metatutorial user-interface controller role without showing anything. Each dialog,
 * shop or coupon request only logs an error, and the assigned gameplay instance is only stored.
 */
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Metagameplay
{
    public class NullMetaTutorialUserInterfaceController : IMetaTutorialUserInterfaceController
    {
        private IMetaGameplayInstance TutMetaGameplayInstance;
        
        public void ShowNameChangeDialog(ulong closeTrigger)
        {
        
            Logger.Error("NullMetaTutorialUserInterfaceController.ShowNameChangeDialog(): Cant open the name change dialog");
        }

        /// <summary>
        /// The getter is private, so callers can assign the instance but cannot read it back, and
        /// no shown member reads it.
        /// </summary>
        public IMetaGameplayInstance MetaGameplayInstance { private get => TutMetaGameplayInstance; set => TutMetaGameplayInstance = value; }

        public void CloseShop()
        {
            Logger.Error("NullMetaTutorialUserInterfaceController.CloseShop(): Cant open the shop");
        }

        public void OpenCouponScene()
        {
            Logger.Error("NullMetaTutorialUserInterfaceController.OpenCouponScene(): Can't open coupon scene");
        }
    }
}
