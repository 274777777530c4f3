using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay.LoadoutManagment
{
    /// <summary>
    /// Character loadout kept locally: each change goes to the meta gameplay controller, the
    /// counterpart of the communication service that tells the server.
    /// </summary>
    public class CharacterLoadoutManagmentService : ILoadoutManagmentService
    {
        readonly IMetaGameplayController mMetaGameplayController;

        public CharacterLoadoutManagmentService(IMetaGameplayController metaGameplayController) {
            mMetaGameplayController = metaGameplayController;
        }

        /// <summary>
        /// The old character leaves the loadout before the new one joins it.
        /// </summary>
        public void ReplaceItemInLoadout(ulong oldItem, ulong newItem) {
            mMetaGameplayController.RemoveCharacterFromLoadout(oldItem);
            mMetaGameplayController.AddCharacterToLoadout(newItem);
        }

        public void SetItemInLoadout(ulong newItem) {
            mMetaGameplayController.AddCharacterToLoadout(newItem);
        }

        public void SetSkinForItem(ulong item, ulong skin) {
            mMetaGameplayController.SetSkinForCharacter(item, skin);
        }

        public void RemoveItemFromLoadout(ulong oldItem) {
            mMetaGameplayController.RemoveCharacterFromLoadout(oldItem);
        }
    }
}
