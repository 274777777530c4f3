/*
 * Extracts a quantity of items with a matching blueprint id from a bag and stores them in the
 * temporary runtime state under this operation. Removal pops them and routes each one back into
 * the bag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Items;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.GameLogic.Operations
{
  public class TakeItemOperation : ABagOperation
  {
    public TakeItemOperation(ItemBlueprint blueprint, UInt32 quantity) : base(blueprint, quantity)
    {
    }

    protected override void ApplyTo(IBag target, RuntimeComponents runtimeComponents, UInt64 blueprintId, uint quantity)
    {
      var extractor = new ItemExtractor(target);
      // ToArray runs the extractions immediately, so the stored items are the ones taken now.
      var items = quantity.Select(
        () => extractor.Extract(i => i.Blueprint.Id == blueprintId)).ToArray();
      runtimeComponents.TemporaryRuntimeStateStorage.PushState(this, items);
    }

    protected override void RemoveFrom(IBag target, RuntimeComponents runtimeComponents)
    {
      var items = runtimeComponents.TemporaryRuntimeStateStorage.PopState<IEnumerable<Item>>(this);
      items.Apply(i => new ItemRouter(target, i).Route());
    }
  }
}
