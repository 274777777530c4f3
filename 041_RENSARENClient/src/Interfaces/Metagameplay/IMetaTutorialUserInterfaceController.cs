/*
 * Tutorial-driven UI actions (name change dialog, closing the shop, opening coupons), plus a
 * write-only meta-gameplay instance.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaTutorialUserInterfaceController
    {
        void ShowNameChangeDialog(ulong closeTrigger);
        IMetaGameplayInstance MetaGameplayInstance { set; }
        void CloseShop();
        void OpenCouponScene();
    }
}
