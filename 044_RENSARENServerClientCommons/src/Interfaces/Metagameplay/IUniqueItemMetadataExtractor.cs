using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	using VisualGameworld;

	/// <summary>
	/// Item metadata, including the links between skins and items.
	/// </summary>
	public interface IUniqueItemMetadataExtractor
	{
		/// <exclude/>
		string GetInternalNameFor(ulong id);

		/// <summary>
		/// Retrieves a list of unique items given an id of another unique item.
		/// </summary>
		IEnumerable<ulong> GetItemsBelongingTo(ulong id);

		/// <summary>
		/// Finds the id of the non-skin item to which this skin belongs
		/// </summary>
		ulong? FindItemBelongingToSkin(ulong skinId);

		/// <summary>
		/// Looks up and returns the string resource associated with the item with the given ID.
		/// </summary>
		/// <param name="itemId">Which item to look up</param>
		/// <returns>The text resource</returns>
		string GetInventoryLockTextFor(ulong itemId);
	}
}
