/*
 * Groups the hard and soft currency balance views and forwards each front or back move to both, so
 * they shift together; only the hard currency view is exposed for binding.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class BalanceViewModels : IBalanceViewModels
	{
		private readonly IHardCurrencyBalanceViewModel mHardCurrency;

		private readonly ISoftCurrencyBalanceViewModel mSoftCurrency;

		public BalanceViewModels(IHardCurrencyBalanceViewModel hardCurrency, ISoftCurrencyBalanceViewModel softCurrency)
		{
			mHardCurrency = hardCurrency;
			mSoftCurrency = softCurrency;
		}


		public IHardCurrencyBalanceViewModel HardCurrency
		{
			get { return mHardCurrency; }
		}

		public void MoveToFront()
		{
			mHardCurrency.MoveToFront();
			mSoftCurrency.MoveToFront();
		}

		public void MoveToBack()
		{
			mHardCurrency.MoveToBack();
			mSoftCurrency.MoveToBack();
		}
	}
}
