/*
 * Holds two currency balances as signed 64-bit counts. Callers can read or write a balance by
 * currency, or read either one as a Money value.
 */
namespace Dalvevio.GameLogic.Currency
{
    public class Wallet : IWallet
    {
        public long this[GameCurrency currency]
        {
            get
            {
                switch (currency)
                {
                    case GameCurrency.Soft:
                        return mAmountTokens;
                    case GameCurrency.Hard:
                        return mAmountChips;
                    default:
                        // Any currency other than Soft or Hard reads the Hard balance.
                        return mAmountChips;
                }
            }
            set
            {
                switch (currency)
                {
                    case GameCurrency.Soft:
                        mAmountTokens = value;
                        break;
                    case GameCurrency.Hard:
                    // Writes for any currency other than Soft go to the Hard balance, which
                    // matches how the getter reads.
                    default:
                        mAmountChips = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Each read builds a new Money from the current balance, so a value already returned does
        /// not change after later writes.
        /// </summary>
        public Money SoftCurrency { get { return new Money(mAmountTokens, GameCurrency.Soft); } }
        public Money HardCurrency { get { return new Money(mAmountChips, GameCurrency.Hard); } }


        private long mAmountChips;
        private long mAmountTokens;
    }
}
