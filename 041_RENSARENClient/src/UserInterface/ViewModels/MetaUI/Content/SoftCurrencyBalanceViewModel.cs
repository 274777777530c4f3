/*
 * Exposes the account's soft currency balance, plus a reference-counted flag that tells the view
 * whether to draw the balance in front. Each MoveToFront increments a counter and each MoveToBack
 * decrements it, and the flag stays true while the count is above zero.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class SoftCurrencyBalanceViewModel : ISoftCurrencyBalanceViewModel
    {
        private readonly IObservableVariable<bool> mDisplayInFront = new ObservableBool();
        private readonly IAccountMetaDataViewModel mAccountMetaData;

        public SoftCurrencyBalanceViewModel(IAccountMetaDataViewModel accountMetaData)
        {
            mAccountMetaData = accountMetaData;
        }

        public IObservableValue<int> SoftCurrency { get { return mAccountMetaData.SoftCurrency; } }

        public IObservableValue<bool> DisplayInFront { get { return mDisplayInFront; } }

        private int mFrontCounter;

        public void MoveToFront()
        {
            mFrontCounter++;
            mDisplayInFront.Value = mFrontCounter > 0;
        }

        public void MoveToBack()
        {
            // Clamped at zero, so surplus MoveToBack calls can't leave a debt. For example, two
            // fronts and one back still display in front.
            mFrontCounter = Math.Max(0, mFrontCounter - 1);
            mDisplayInFront.Value = mFrontCounter > 0;
        }
    }
}
