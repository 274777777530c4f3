/*
 * Keeps a bindable hard currency balance and a flag for showing it in front of other UI. The
 * balance starts at 0 and is fetched from the account system only when
 * InvokeHardCurrencyBalanceUpdate is called; a failed fetch is logged and leaves the last value in
 * place. Front display is reference counted, so nested callers can overlap.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class HardCurrencyBalanceViewModel : IHardCurrencyBalanceViewModel
	{
		private readonly IAccountSystemCommunication mAccountSystemCommunication;
		private readonly IErrorView mErrorView;
		private readonly IObservableVariable<bool> mDisplayInFront = new ObservableBool();
		private readonly ObservableInt mHardCurrencyBalance;
		private int mFrontCounter;

		public HardCurrencyBalanceViewModel(IAccountSystemCommunication accountSystemCommunication, IErrorView errorView)
		{
			mHardCurrencyBalance = new ObservableInt(0);
			mAccountSystemCommunication = accountSystemCommunication;
			mErrorView = errorView;
		}

		private void GetHardCurrencyBalance()
		{
			mAccountSystemCommunication.GetBalance()
				.Then(p => UpdateHardCurrencyBalance(p.Value))
				.OnError(HandleHardcurrencyBalanceUpdateError);
			
		}

		private void HandleHardcurrencyBalanceUpdateError(Dalvevio.Core.Compatibility.Promises.IPromise<int> p)
		{
			Logger.Error("Error updating hardcurrency: {0}", p.Error);
		}

		private void UpdateHardCurrencyBalance(int hardCurrency)
		{
			mHardCurrencyBalance.Value = hardCurrency;
		}

		public IObservableValue<int> HardCurrencyBalance
		{
			get { return mHardCurrencyBalance; }
		}

		public IObservableValue<bool> DisplayHardcurrencyInFront
		{
			get { return mDisplayInFront; }
		}

		/// <summary>
		/// Each caller that brings the balance forward adds one; for example, two MoveToFront calls
		/// followed by one MoveToBack still leave it in front.
		/// </summary>
		public void MoveToFront()
		{
			mFrontCounter++;
			mDisplayInFront.Value = mFrontCounter > 0;
		}

		public void MoveToBack()
		{
			// Clamped at zero so that extra MoveToBack calls cannot leave a debt that swallows a
			// later MoveToFront.
			mFrontCounter = Math.Max(0, mFrontCounter - 1);
			mDisplayInFront.Value = mFrontCounter > 0;
		}

		public void MoveToAbsoluteBack()
		{
			mFrontCounter = 0;
			mDisplayInFront.Value = false;
		}

		public void InvokeHardCurrencyBalanceUpdate()
		{
			GetHardCurrencyBalance();

		}
	}
}
