/*
 * Implements the loadout service by forwarding each call unchanged to the meta-gameplay
 * communication adapter, treating every loadout item as a character. Replacing, setting, skinning
 * and removing map one-to-one onto the adapter's character methods. The class keeps no state
 * beyond the adapter, so ordering and validation are left to the adapter.
 */
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.APlayIntegration.Adapter {
    public class CharacterLoadoutManagmentCommunicationService : ILoadoutManagmentService {
        private readonly IMetaGameplayCommunicationAdapter mCommunicationAdapter;

        public CharacterLoadoutManagmentCommunicationService(IMetaGameplayCommunicationAdapter communicationAdapter) {
            mCommunicationAdapter = communicationAdapter;
        }

        public void ReplaceItemInLoadout(ulong oldItem, ulong newItem) {
            mCommunicationAdapter.ReplaceCharacterInLoadout(oldItem, newItem);
        }

        public void SetItemInLoadout(ulong newItem) {
            mCommunicationAdapter.SetCharacterInLoadout(newItem);
        }

        public void SetSkinForItem(ulong item, ulong skin) {
            mCommunicationAdapter.SetSkinForCharacter(item, skin);
        }

        public void RemoveItemFromLoadout(ulong oldItem) {
            mCommunicationAdapter.RemoveCharacterFromLoadout(oldItem);
        }
    }
}
