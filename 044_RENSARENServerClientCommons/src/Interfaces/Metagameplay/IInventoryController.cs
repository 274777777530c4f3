/*
 * Declares inventory access: owned item ids, the Inventory object, adding and removing items, and
 * adding shells with a reason.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IInventoryController
    {
        #region properties
        IEnumerable<ulong> Items { get; }

        Inventory Inventory { get; }
        #endregion

        void AddItem(ulong itemId);

        void AddShell(ulong shellId, string reason);

        void RemoveItem(ulong id);
    }
}
