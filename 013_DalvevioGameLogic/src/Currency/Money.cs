namespace Dalvevio.GameLogic.Currency
{
    /// <summary>
    /// An amount of one currency. A negative amount is a payment when used as a delta.
    /// </summary>
    public struct Money
    {
        public Money(long amount, GameCurrency currency)
        {
            mAmount = amount;
            mCurrency = currency;
        }

        public long Amount { get { return mAmount; } }

        public GameCurrency Currency { get { return mCurrency; } }

        public override string ToString()
        {
            return string.Format("{0} {1}", mAmount, mCurrency);
        }

        private readonly long mAmount;
        private readonly GameCurrency mCurrency;
    }
}
