/*
 * Draws shells in two steps. GetRandomRarity picks a rarity ID by comparing one random number
 * against running sums of the rarities' drop chances. GetRandomShellForRarity then picks a shell
 * index among the lookup's shells of that rarity, using the random number generator. Both methods
 * throw ArgumentException when there is nothing to choose from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class AetherShellRandomizer : IAetherShellRandomizer
    {
        /// <summary>
        /// Pairs a rarity ID with the sum of its own drop chance and all the chances before it in
        /// enumeration order.
        /// </summary>
        private struct IntegratedRarityDropChance
        {
            public ulong Id { get; set; }
            public float IntegratedDropChance { get; set; }

            public IntegratedRarityDropChance(ulong id, float integratedDropChance) : this()
            {
                IntegratedDropChance = integratedDropChance;
                Id = id;
            }
        }

        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public AetherShellRandomizer(IRandomNumberGenerator randomNumberGenerator)
        {
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public ulong GetRandomShellForRarity(ulong rarity, IShellInformationLookup shellInformationLookup)
        {
            // All is true for an empty lookup, so an empty lookup also throws here, as does one
            // where no shell has the requested rarity.
            if (shellInformationLookup.All(s => shellInformationLookup.GetRarityForShell(s) != rarity))
            {
                throw new ArgumentException(
                    "The staticData seems to be not valid any more. Make sure that your staticData is up-to-date and try again.");
            }

            List<ulong> availableShells =
                shellInformationLookup.Where(s => (shellInformationLookup.GetRarityForShell(s) == rarity)).ToList();

            // The index is drawn with GetRandomInt using the count of matching shells.
            int randomIndex = mRandomNumberGenerator.GetRandomInt(availableShells.Count);

            Logger.Debug("RANDOM SHELL FOR RARITY ID: {0}", availableShells[randomIndex]);

            return availableShells[randomIndex];
        }

        public ulong GetRandomRarity(IAetherShellRarityProbabilityLookup lookup)
        {
            // Without this check, First below would throw InvalidOperationException on an empty
            // list.
            if (!lookup.Any())
            {
                throw new ArgumentException();
            }

            var random = mRandomNumberGenerator.GetRandomDouble();

            var accumulatedDropChances = new List<IntegratedRarityDropChance>();

            var localLookUp = lookup.ToList();
            // Builds the running sums in enumeration order. For example, chances 0.5, 0.3 and 0.2
            // give 0.5, 0.8 and 1.0. Here GetRarityForShell returns a drop chance, not a rarity.
            localLookUp.Apply(r => accumulatedDropChances.Add(new IntegratedRarityDropChance(r, GetSummedUpValue(accumulatedDropChances, lookup.GetRarityForShell(r)))));
            

            // Returns the first rarity whose running sum reaches the random value. With 0.5, 0.8
            // and 1.0, a value of 0.6 selects the second rarity. A value above the final sum makes
            // First throw InvalidOperationException.
            return accumulatedDropChances
             .First(a => a.IntegratedDropChance >= random).Id;
        }

        /// <summary>
        /// Adds value to the largest sum so far, using MaxOr with 0f as its fallback when the list
        /// is empty. For non-negative chances the largest sum is the last one, so the result is a
        /// cumulative total.
        /// </summary>
        private static float GetSummedUpValue(IEnumerable<IntegratedRarityDropChance> accumulatedDropChances, float value)
        {
            return accumulatedDropChances
                     .Select( k => k.IntegratedDropChance)
                     .MaxOr(0f) + value;
        }
    }
}
