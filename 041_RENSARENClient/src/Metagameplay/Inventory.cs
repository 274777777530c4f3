/*
 * Exposes a sequence of aether shell items that can be assigned only within this assembly and
 * stays null until it is assigned.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay;
using System.Collections.Generic;

namespace RENSAREN.Client.Metagameplay
{
    public class Inventory : IInventory
    {
        public IEnumerable<IAetherShellItem> AetherShells { get; internal set; }
    }
}
