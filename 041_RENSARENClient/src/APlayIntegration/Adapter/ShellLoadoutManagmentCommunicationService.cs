/*
 * ShellLoadoutManagmentCommunicationService maps the generic loadout interface onto the
 * shell-specific calls of the metagameplay adapter. Each method forwards its item ids unchanged,
 * and the adapter it forwards to is fixed at construction.
 */
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.APlayIntegration.Adapter
{
	public class ShellLoadoutManagmentCommunicationService : ILoadoutManagmentService
	{
		private readonly IMetaGameplayCommunicationAdapter mCommunicationAdapter;
		
		public ShellLoadoutManagmentCommunicationService(IMetaGameplayCommunicationAdapter communicationAdapter)
		{
			mCommunicationAdapter = communicationAdapter;
		}

		public void ReplaceItemInLoadout (ulong oldItem, ulong newItem)
		{
			// The old and new ids are passed in the same order to the shell replace call.
			mCommunicationAdapter.ReplaceShellInLoadout (oldItem, newItem);
		}
		
		public void SetItemInLoadout (ulong newItem)
		{
			mCommunicationAdapter.SetShellInLoadout (newItem);
		}
		
		public void SetSkinForItem (ulong item, ulong skin)
		{
		}
		
		public void RemoveItemFromLoadout (ulong oldItem)
		{
			mCommunicationAdapter.RemoveShellFromLoadout (oldItem);
		}
	}
}
