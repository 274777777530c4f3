using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
    /// <summary>
    /// Generates a random AetherShell from a filterd category and a probability lookup.
    /// </summary>
    public interface IAetherShellDropManager
    {
        /// <summary>
        /// Gets a random Aether Shell.
        /// </summary>
        /// <param name="categoryFilter">The shell categories to exclude.</param>
        /// <param name="probabilityLookup">The probabilities shells should be choosen.</param>
        /// <returns>a random aether shell</returns>
        ulong GetRandomShell(IEnumerable<ulong> categoryFilter, IAetherShellRarityProbabilityLookup probabilityLookup);
    }
}
