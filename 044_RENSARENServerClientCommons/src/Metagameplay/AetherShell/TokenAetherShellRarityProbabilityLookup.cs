/*
 * Exposes a dictionary from rarity ID to drop chance as a probability lookup. Package tokens use
 * it to tell GetRandomRarity which rarities may drop and how likely each is.
 */
using System.Collections;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class TokenAetherShellRarityProbabilityLookup : IAetherShellRarityProbabilityLookup
    {
        /// <summary>
        /// The dictionary is stored by reference, so later changes made through it show up in this
        /// lookup.
        /// </summary>
        public Dictionary<ulong, float> Container { get; private set; }

        public TokenAetherShellRarityProbabilityLookup(Dictionary<ulong, float> container)
        {
            Container = container;
        }

        public float GetRarityForShell(ulong id)
        {
            // The indexer throws KeyNotFoundException for an ID that is not a key.
            return Container[id];
        }

        public IEnumerator<ulong> GetEnumerator()
        {
            // Dictionary key order is not guaranteed, and GetRandomRarity builds its running sums
            // in this order.
            return Container.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
