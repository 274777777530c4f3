/*
 * Randomizes status values on a loot entity template. Each StatusValueRandomization names a status
 * Id and a From–To range, both given as fractions of that status's maximum. Randomize gets the
 * entity's StatusValueContainer. For each listed Id that exists there, it draws a value inside the
 * scaled range, optionally truncates it, and stores it as the unmodified value. Ids missing from
 * the container log a debug warning and are skipped, and an entity without the container is left
 * untouched. Because the class implements IEnumerable, the Add overloads let rules be listed in a
 * collection initializer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot {
    /// <summary>
    /// One rule: Id selects the status, From and To are fractions of its maximum, and Round
    /// truncates the result toward zero.
    /// </summary>
    public class StatusValueRandomization {
        public float From;
        public int Id;
        public float To;
        public bool Round;

        [UsedImplicitly]
        public StatusValueRandomization() {
        }
    }

    [fsIgnoreIEnumberable]
    public class RelativeStatusValueRandomizer : ILootElementRandomizer<EntityTemplate>, IEnumerable<StatusValueRandomization> {
        /// <summary>
        /// Rules that Randomize applies in list order. It is a public field, so it can also be
        /// filled directly.
        /// </summary>
        public List<StatusValueRandomization> RelativeRandomedValues = new List<StatusValueRandomization>();

        [UsedImplicitly]
        public RelativeStatusValueRandomizer() {
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public IEnumerator<StatusValueRandomization> GetEnumerator() {
            return RelativeRandomedValues.GetEnumerator();
        }

        public void Randomize(EntityTemplate entityTemplate, ILootTableParameters parameters) {
            var statusContainer = entityTemplate.GetComponent<StatusValueContainer>();
            if (statusContainer != null) {
                foreach (var randomization in RelativeRandomedValues) {
                    // TryGet only checks that the status exists; its value is discarded, and the
                    // status is fetched again through GetById.
                    if (statusContainer.TryGet(randomization.Id, out var _)) {
                        // We store the `From` and `To` values apparently as relative values (relative to the maximum value)
                        // So first we have to receive the maximum status value
                        var maximumStatusValue = statusContainer.GetById(randomization.Id).MaxValue;

                        // Now calculate the relative variation range (stored in the definition)
                        var relativeVariationRange = (randomization.To - randomization.From) * maximumStatusValue;

                        // And now calculate the status value to use as modified value
                        var value = Convert.ToSingle(randomization.From * maximumStatusValue + parameters.RandomNumberGenerator.GetRandomDouble() * relativeVariationRange);

                        // Worked example: with MaxValue 50, From 0.8 and To 1.2, the range is 20,
                        // so a draw of 0.5 gives 40 + 10 = 50. When Round is set, the cast to int
                        // drops the fraction, so 47.9 becomes 47.
                        if (randomization.Round) {
                            value = (int)value;
                        }

                        // The result is written through the container's indexer as the status's
                        // unmodified value.
                        statusContainer[randomization.Id].SetUnmodifiedValue(value);
                    }
                    else {
                        // The warning uses GetShortPropertyName to show a readable status name.
                        // After logging, the loop continues with the next rule.
                        Logger.Debug.Warning(string.Format("{0}.{1}(): Trying to randomize non existant status value: {2} on object: {3}", nameof(RelativeStatusValueRandomizer),
                            nameof(Randomize), GameLogicIDs.GetShortPropertyName(randomization.Id), entityTemplate.InternalName));
                    }
                }
            }
        }

        public void Add(StatusValueRandomization randomization) {
            RelativeRandomedValues.Add(randomization);
        }

        /// <summary>
        /// round defaults to false, so values keep their fraction unless truncation is requested.
        /// </summary>
        public void Add(int id, float relativeFrom, float relativeTo, bool round = false) {
            RelativeRandomedValues.Add(new StatusValueRandomization {Id = id, From = relativeFrom, To = relativeTo, Round = round});
        }
    }
}
