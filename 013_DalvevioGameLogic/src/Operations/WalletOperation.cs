/*
 * Adds a fixed Money delta to the matching currency balance of an IWallet; the change is permanent
 * and removal throws.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Currency;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Operations
{
  public class WalletOperation : AComponentOperation<IWallet>
  {
    private readonly Money mDelta;

    protected override IEnumerable<AnOperationFeedback> DoApplyTo(IWallet target, RuntimeComponents runtimeComponents)
    {
      // Reads and then writes the indexer: a balance of 10 with an amount of 5 becomes 15.
      target[mDelta.Currency] += mDelta.Amount;
      yield break;
    }

    protected override IEnumerable<AnOperationFeedback> DoRemoveFrom(IWallet target, RuntimeComponents runtimeComponents)
    {
      throw new System.InvalidOperationException("Wallet effects cannot be temporary.");
    }

    public WalletOperation(Money delta)
    {
      mDelta = delta;
    }
  }
}
