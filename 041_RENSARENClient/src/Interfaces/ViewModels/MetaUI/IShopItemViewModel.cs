/*
 * Holds one shop item's prices in soft and hard currency, including original and
 * dismissal-discount prices, with an observable affordability flag per payment option. Also
 * exposes badges, an identifier, requirement state, an achievement presentation id and an order
 * value.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IShopItemViewModel : IDisposable {
		IObservableValue<bool> IsAffordableWithSoftCurrency { get; }
		IObservableValue<bool> IsAffordableWithHardCurrency { get; }
		IObservableValue<bool> IsAffordableWithHardCurrencyDismissalDiscount { get; }

		long HardCurrencyDismissalPrice { get; }

		long HardCurrencyOriginalPrice { get; }

		long HardCurrencyPrice { get; }

		long SoftCurrencyOriginalPrice { get; }

		long SoftCurrencyPrice { get; }

		string Badge { get; }

		string DismissalBadge { get; }

		string BadgeText { get; }

		string DismissalBadgeText { get; }

		string Identifier { get; }

		IObservableValue<bool> RequirementsFullfilled { get; }

		/// <summary>
		/// A fixed flag, while RequirementsFullfilled is observable and can change.
		/// </summary>
		bool HasRequirement { get; }

		long AchievementPresentationId { get; }

		int Order { get; }
	}
}
