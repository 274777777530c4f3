/*
 * Describes a hard-currency package in the shop: texts, icon, price, hard currency gained, bonus
 * text and label and button colours; Buy starts the purchase.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency {
    public interface IHardCurrencyPackageViewModel {
        string Name { get; }
        string Description { get; }
        string Icon { get; }
        /// <summary>
        /// Price and PriceDisplayString are both strings; only the latter is named for display.
        /// </summary>
        string Price { get; }
        int GainedHardCurrency { get; }
        string PriceDisplayString { get; }
        string BonusValueString { get; }
        Color LabelColor { get; }
        Color ButtonColor { get; }

        void Buy();
    }
}
