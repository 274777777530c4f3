using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay.LoadoutManagment
{
    /// <summary>
    /// Shell loadout kept locally through the meta gameplay controller. Shells have no skins, so
    /// SetSkinForItem changes nothing, as in the shell communication service.
    /// </summary>
    public class ShellLoadoutManagmentService : ILoadoutManagmentService
    {
        readonly IMetaGameplayController mMetaGameplayController;

        public ShellLoadoutManagmentService(IMetaGameplayController metaGameplayController) {
            mMetaGameplayController = metaGameplayController;
        }

        /// <summary>
        /// The old shell leaves the loadout before the new one joins it.
        /// </summary>
        public void ReplaceItemInLoadout(ulong oldItem, ulong newItem) {
            mMetaGameplayController.RemoveShellFromLoadout(oldItem);
            mMetaGameplayController.AddShellToLoadout(newItem);
        }

        public void SetItemInLoadout(ulong newItem) {
            mMetaGameplayController.AddShellToLoadout(newItem);
        }

        public void SetSkinForItem(ulong item, ulong skin) {
        }

        public void RemoveItemFromLoadout(ulong oldItem) {
            mMetaGameplayController.RemoveShellFromLoadout(oldItem);
        }
    }
}
