/*
 * Overwrites status values on an entity template with random values drawn from per-value ranges.
 * Randomize reads the template's StatusValueContainer. For each listed entry that the container
 * holds, it draws a value from the parameters' random number generator and sets it as the
 * unmodified value. The Add overloads plus IEnumerable allow the C# collection initializer syntax
 * { { id, from, to } }.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  [fsIgnoreIEnumberable]
  public class StatusValueRandomizer : ILootElementRandomizer<EntityTemplate>, IEnumerable<StatusValueRandomization>
  {
    #region Entries
    /// <summary>
    /// Entries are applied in list order. If the same Id appears twice, the later entry's value is
    /// the one that remains.
    /// </summary>
    public List<StatusValueRandomization> RandomedValues = new List<StatusValueRandomization>();
    #endregion

    #region Interfaces
    IEnumerator IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }

    public IEnumerator<StatusValueRandomization> GetEnumerator() {
      return RandomedValues.GetEnumerator();
    }
    #endregion


    #region Runtime
    [UsedImplicitly]
    public StatusValueRandomizer()
    {
    }
    #endregion


    public void Randomize(EntityTemplate entityTemplate, ILootTableParameters parameters) {
      StatusValueContainer statusValueContainer = entityTemplate.GetComponent<StatusValueContainer>();

      // A template without a StatusValueContainer is skipped without any log.
      if (statusValueContainer != null) {
        foreach (StatusValueRandomization statusValueRandomization in RandomedValues) {
          StatusValue statusValue;
          if (statusValueContainer.TryGet(statusValueRandomization.Id, out statusValue)) {
            // Worked example, assuming GetRandomDouble returns values in [0,1): From 2, To 5 gives
            // a range of 3. floor(r * 4) yields 0 to 3, the clamp caps it at 3, and the result is
            // 2, 3, 4 or 5 in whole steps from From. With From 1.5 and To 3.5 the values are 1.5,
            // 2.5 or 3.5. If To is below From, the clamp always returns To.
            float range = statusValueRandomization.To - statusValueRandomization.From;

            float randomValue = statusValueRandomization.From + Convert.ToSingle(Math.Min(
              Math.Floor(parameters.RandomNumberGenerator.GetRandomDouble() * (range + 1)), range));

            // The int cast truncates toward zero, so 2.5 becomes 2 and -1.5 becomes -1.
            if (statusValueRandomization.Round) {
              randomValue = (int) randomValue;
            }

            statusValueContainer[statusValueRandomization.Id].SetUnmodifiedValue(randomValue);
          }
          else {
            // A missing status value is logged and skipped, and the loop moves on to the next
            // entry.
            Logger.Debug.Warning($"{nameof(StatusValueRandomizer)}.{nameof(Randomize)}(): Trying to randomize non existant status value: {GameLogicIDs.GetShortPropertyName(statusValueRandomization.Id)} on object: {entityTemplate.InternalName}");
          }
        }
      }
    }


    public void Add(StatusValueRandomization randomization) {
      RandomedValues.Add(randomization);
    }
    
    /// <summary>
    /// Round defaults to false, so results keep From's fractional part unless asked otherwise.
    /// </summary>
    public void Add(int id, float from, float to, bool round = false) {
      RandomedValues.Add(new StatusValueRandomization {
        Id = id,
        From = from,
        To = to,
        Round = round,
      });
    }

  }
}
