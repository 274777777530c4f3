/*
 * Charges a money amount by building a wallet condition and a wallet operation from the same Money
 * delta.
 */
namespace Dalvevio.GameLogic.Costs
{
    using Dalvevio.GameLogic.Conditions;
    using Dalvevio.GameLogic.Currency;
    using Dalvevio.GameLogic.Operations;


    public class WalletCost : Cost
    {
        public WalletCost(Money delta)
            : base(new WalletOperationCondition(delta), new WalletOperation(delta))
        {
        }
    }
}
