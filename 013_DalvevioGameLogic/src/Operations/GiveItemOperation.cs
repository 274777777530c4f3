/*
 * Adds a quantity of new items of one blueprint to a bag as a single transaction. Each item is
 * routed into the bag. If any item cannot be placed, the items already added are taken back out
 * and ItemCouldNotBeAddedException is thrown. The added items are pushed into the temporary
 * runtime state under this operation, and removal pops them and extracts them again.
 */
using System;
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Items;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.GameLogic.Operations
{
  public class GiveItemOperation : ABagOperation
  {
    /// <summary>
    /// Static and shared by all instances; it must be assigned before ApplyTo runs, because it is
    /// invoked without a check.
    /// </summary>
    public static Func<UInt64, ItemBlueprint> BlueprintResolver { get; set; }

    public GiveItemOperation(ItemBlueprint blueprint, UInt32 quantity)
      : base(blueprint, quantity)
    {
    }

    protected override void ApplyTo(IBag target, RuntimeComponents runtimeComponents, UInt64 blueprintId, UInt32 quantity)
    {
      ItemBlueprint blueprint = BlueprintResolver(blueprintId);
      var itemsAdded = new List<Item>((int) quantity);
      quantity.Repeat(() =>
      {
        var item = new Item(blueprint);
        var router = new ItemRouter(target, item);
        router.FindTarget();
        if (!router.HasTarget)
        {
          // Rolls back the items placed so far before aborting.
          RemoveItems(target, itemsAdded);
          ThrowTransactionAborted();
        }
        router.Route();
        itemsAdded.Add(item);
      });
      runtimeComponents.TemporaryRuntimeStateStorage.PushState(this, itemsAdded);
    }

    private static void RemoveItems(IBag bag, IEnumerable<Item> items)
    {
      var extractor = new ItemExtractor(bag);
      items.Apply(i => extractor.Extract(item => item == i));
    }

    private static void ThrowTransactionAborted()
    {
      throw new ItemCouldNotBeAddedException("At least one item could not be added - transaction aborted");
    }

    protected override void RemoveFrom(IBag target, RuntimeComponents runtimeComponents)
    {
      IEnumerable<Item> items = runtimeComponents.TemporaryRuntimeStateStorage.PopState<IEnumerable<Item>>(this);
      RemoveItems(target, items);
    }
  }
}
