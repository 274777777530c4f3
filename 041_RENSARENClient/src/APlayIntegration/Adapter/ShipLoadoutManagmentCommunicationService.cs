/*
 * ShipLoadoutManagmentCommunicationService maps the generic loadout interface onto the
 * ship-specific calls of the metagameplay adapter. Replace and set forward their ids unchanged,
 * and the adapter is fixed at construction.
 */
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.APlayIntegration.Adapter
{
	public class ShipLoadoutManagmentCommunicationService : ILoadoutManagmentService
	{
		private readonly IMetaGameplayCommunicationAdapter mCommunicationAdapter;
		
		public ShipLoadoutManagmentCommunicationService(IMetaGameplayCommunicationAdapter communicationAdapter)
		{
			mCommunicationAdapter = communicationAdapter;
		}

		public void ReplaceItemInLoadout (ulong oldItem, ulong newItem)
		{
			mCommunicationAdapter.ReplaceShipInLoadout (oldItem, newItem);
		}
		
		public void SetItemInLoadout (ulong newItem)
		{
			mCommunicationAdapter.SetShipInLoadout (newItem);
		}
		
		public void SetSkinForItem (ulong item, ulong skin)
		{
			// SetSkinForShip takes only the skin id, so the item argument does not reach the
			// adapter.
			mCommunicationAdapter.SetSkinForShip (skin);
		}
		
		public void RemoveItemFromLoadout (ulong oldItem)
		{
		}
	}
}
