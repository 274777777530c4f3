using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
    /// <summary>
    /// Provides the rarity of shells.
    /// </summary>
    public interface IShellInformationLookup : IEnumerable<ulong>
    {
        /// <summary>
        /// Returns the rarity as a ulong id, unlike the float probability lookup.
        /// </summary>
        ulong GetRarityForShell(ulong shellId);
    }
}
