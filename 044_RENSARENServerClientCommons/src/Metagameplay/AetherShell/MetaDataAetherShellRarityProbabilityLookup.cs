/*
 * Adapts a ShellRarityContainer to the rarity probability lookup. It enumerates the entry IDs and
 * returns each entry's DropChance by ID, which is what GetRandomRarity uses for its running sums.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class MetaDataAetherShellRarityProbabilityLookup : IAetherShellRarityProbabilityLookup
    {
        private readonly ShellRarityContainer mContainer;

        public MetaDataAetherShellRarityProbabilityLookup(ShellRarityContainer container)
        {
            mContainer = container;
        }

        public float GetRarityForShell(ulong id)
        {
            // Linear search; Single throws InvalidOperationException if the ID is missing or
            // appears more than once.
            return mContainer.Single(s => s.Id == id).DropChance;
        }

        public IEnumerator<ulong> GetEnumerator()
        {
            // The projection is lazy, so each enumeration reads the container as it is at that
            // moment.
            return mContainer.Select(c => c.Id).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
