/*
 * Read-only inventory that exposes the player's aether shell items as a sequence.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IInventory
    {
        IEnumerable<IAetherShellItem> AetherShells { get; }
    }
}
