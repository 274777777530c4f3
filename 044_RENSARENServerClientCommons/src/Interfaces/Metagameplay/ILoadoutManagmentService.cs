/*
 * Declares loadout edits by item id: replace, set or remove an item, and set its skin.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ILoadoutManagmentService
    {
        void ReplaceItemInLoadout(ulong oldItem, ulong newItem);

        void SetItemInLoadout(ulong newItem);

        void SetSkinForItem(ulong item, ulong skin);

        void RemoveItemFromLoadout(ulong oldItem);
    }
}
