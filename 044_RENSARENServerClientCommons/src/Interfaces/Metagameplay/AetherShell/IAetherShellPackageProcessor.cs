using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell
{
    /// <summary>
    /// Provides a service to add aether shell integration to a specific order.
    /// </summary>
    public interface IAetherShellPackageProcessor
    {
        /// <summary>
        /// Redeems a shell package.
        /// </summary>
        /// <returns>
        /// the generated shell from the order.
        /// </returns>
        IEnumerable<ulong> RedeemPackage(ulong shellPackageId);
    }
}
