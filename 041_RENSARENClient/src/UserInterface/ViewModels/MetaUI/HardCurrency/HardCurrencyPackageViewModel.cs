/*
 * Wraps one in-app hard currency product for display. It combines store data from the product
 * (name, description, formatted price, currency amount) with presentation data (icon, colors,
 * display strings) and passes purchases on to the buy flow controller.
 */
using Dalvevio.AccountSystem.Client;
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.HardCurrency
{
    public class HardCurrencyPackageViewModel : IHardCurrencyPackageViewModel
    {
        private readonly IInAppProduct mProduct;
        private readonly IHardCurrencyPackagePresentationData mPresentationData;
        private readonly IBuyFlowController mBuyFlowController;

        public string Name { get { return mProduct.Name; } }
        public string Description { get { return mProduct.Description; } }
        public string Icon { get { return mPresentationData.Icon; } }
        /// <summary>
        /// Price is the store's formatted price, while PriceDisplayString comes from the
        /// presentation data; the two come from separate sources and can differ.
        /// </summary>
        public string Price { get { return mProduct.FormattedPrice; } }
        public int GainedHardCurrency { get { return mProduct.CliffChips; } }
        public string PriceDisplayString { get { return mPresentationData.PriceDisplayString; } }
        public string BonusValueString { get { return mPresentationData.BonusValueString; } }
        public Color LabelColor { get { return mPresentationData.LabelColor; } }
        public Color ButtonColor { get { return mPresentationData.ButtonColor; } }

        public HardCurrencyPackageViewModel(IInAppProduct product, IHardCurrencyPackagePresentationData presentationData, 
            IBuyFlowController buyFlowController)
        {
            mProduct = product;
            mPresentationData = presentationData;
            mBuyFlowController = buyFlowController;
        }

        public void Buy()
        {
            // The product is passed to the buy flow controller unchanged; nothing in this view
            // model changes on purchase.
            mBuyFlowController.Buy(mProduct);
        }

    }
}
