/*
 * Picks exactly one eligible entry by weight and returns what that entry resolves to. Entries
 * whose Condition fails are excluded before weights are summed. The Add overloads plus IEnumerable
 * allow collection initializer syntax. The Id and InternalName properties let the table be looked
 * up like other loot items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using FullSerializer;
using JsonFx.Json;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  [JsonIgnoreIEnumerable]
  [fsIgnoreIEnumberable]
  public class WeightedLootTable<T> : IIdentifiableLootItem<T>, IInternalNameProvider, IEnumerable
  {
    #region Entries
    [UsedImplicitly]
    public List<WeightedLootEntry<T>> Entries { get; set; } = new List<WeightedLootEntry<T>>();
    #endregion


    #region Runtime
    [UsedImplicitly]
    public WeightedLootTable()
    {
    }

    public WeightedLootTable(int id)
    {
      Id = id;
    }

    public IEnumerator GetEnumerator() {
      return Entries.GetEnumerator();
    }
    #endregion


    #region Interfaces
    [UsedImplicitly]
    public int Id { get; set; }


    public List<T> Resolve(ILootTableParameters parameters) {
      List<T> resolvedLoot = new List<T>();

      // Where is deferred, so each condition is evaluated again for Sum and for the loop below.
      IEnumerable<WeightedLootEntry<T>> conditionallyFulfilledWeights = Entries.Where(entry => entry.Condition.IsFulfilledBy(parameters));
      float totalWeight = conditionallyFulfilledWeights.Sum(entry => entry.Weight);
      // Worked example: eligible weights 1 and 3 give a total of 4. A draw of 0.6 scales to 2.4.
      // After the first entry the running total is 1, which is not enough; after the second it is
      // 4, so the second entry is picked.
      double randomNumber = parameters.RandomNumberGenerator.GetRandomDouble() * totalWeight;

      float accumulatedWeight = 0;
      foreach (WeightedLootEntry<T> entry in conditionallyFulfilledWeights) {
        accumulatedWeight += entry.Weight;
        // Uses <=, so when all eligible weights are 0 the scaled draw is 0 and the first eligible
        // entry is chosen.
        if (randomNumber <= accumulatedWeight) {
          List<T> lootElements = entry.LootElement.Resolve(parameters);
          resolvedLoot.AddRange(lootElements);
          return resolvedLoot;
        }
      }

      // Reached when no entry is eligible, which also makes the total 0. The result is then an
      // empty list.
      return resolvedLoot;
    }
    #endregion


    #region Convenience
    public void Add(WeightedLootEntry<T> entry) {
      Entries.Add(entry);
    }
    
    public void Add(float weight, ILootElement<T> entry) {
      Entries.Add(new WeightedLootEntry<T> {
        Weight = weight,
        LootElement = entry,
      });
    }

    public void Add(float weight, int itemId) {
      Entries.Add(new WeightedLootEntry<T> {
        Weight = weight,
        LootElement = (ILootElement<T>)(object)new LootItemReference()
        {
          Id = itemId
        },
      });
    }

    public string InternalName { get; set; }
    #endregion
  }
}
