using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
    /// <summary>
    /// Provides the ability to filter class:MetaGameplay.AetherShell.ShellInformationLookup to a category.
    /// </summary>
    public interface IAetherShellFilter
    {
        /// <summary>
        /// Filters the shells by categories.
        /// </summary>
        /// <param name="categories">The categories.</param>
        IShellInformationLookup FilterShellByCategories(ICollection<ulong> categories);
    }
}
