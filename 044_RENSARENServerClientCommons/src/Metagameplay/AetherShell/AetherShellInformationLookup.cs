/*
 * Holds a fixed list of shell IDs for enumeration and resolves each shell's rarity from the full
 * static aether shell table.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class AetherShellInformationLookup : IShellInformationLookup
    {
        private readonly IStaticMetagameplayData mStaticMetagameplayData;
        /// <summary>
        /// Snapshot of the IDs in their original order; later changes to the source sequence are
        /// not seen.
        /// </summary>
        private readonly List<ulong> mShells;

        public AetherShellInformationLookup(IEnumerable<ulong> shells, IStaticMetagameplayData staticMetagameplayData)
        {
            mStaticMetagameplayData = staticMetagameplayData;
            mShells = shells.ToList();
        }

        public IEnumerator<ulong> GetEnumerator()
        {
            return mShells.GetEnumerator();
        }

        public ulong GetRarityForShell(ulong shellId)
        {
            // Single throws InvalidOperationException if no entry or more than one entry has this
            // ID. The search covers the whole static table, so IDs outside mShells also resolve.
            return mStaticMetagameplayData.AetherShellInformations.Single(a => a.Id == shellId).Rarity;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
