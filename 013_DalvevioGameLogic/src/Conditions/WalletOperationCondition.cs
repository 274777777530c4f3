using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Conditions
{
    /// <summary>
    /// Tells whether a WalletOperation with the same delta may be applied: the composite has a
    /// wallet, and adding the delta leaves no wallet with a negative balance of that currency.
    /// </summary>
    public class WalletOperationCondition : ICondition<IComposite>
    {
        private readonly Money mDelta;

        public WalletOperationCondition(Money delta)
        {
            mDelta = delta;
        }

        public bool IsFulfilledBy(IComposite testee)
        {
            var wallets = testee.GetComponents<IWallet>().ToList();
            return wallets.Count > 0 && wallets.All(w => w[mDelta.Currency] + mDelta.Amount >= 0);
        }
    }
}
