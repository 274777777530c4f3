using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop
{
	/// <summary>
	/// Provides the ability to request items from a shop service. This abstracts the that the shop is bought from away.
	/// e.g. ItemShopService is essentially a proxy to a online retailer that provides catalogues of items to buy
	/// </summary>
	public interface IItemShopController 
	{
		/// <summary>
		/// Gets the items for catalogue.
		/// </summary>
		/// <param name="catalogueName">Name of the catalogue.</param>
		/// <returns></returns>
		IPromise<IEnumerable<ShopItem>> GetItemsForCatalogue(string catalogueName);

		/// <summary>
		/// Gets the rotation a player is on. 
		/// Rotation changes are only applied if the server side supports it. Otherwise the gameclient will take care of it and assume that rotating on local time.
		/// </summary>
		/// <param name="catalogueName">Name of the catalogue.</param>
		/// <param name="rotationIdentifier">The rotation identifier.</param>
		/// <param name="accountHash">The account hash.</param>
		/// <param name="excludedItems">Items to exclude from rotation</param>
		/// <returns></returns>
		IPromise<RotationInformationDto> GetRotationFor(string catalogueName, string rotationIdentifier, string accountHash, IEnumerable<string> excludedItems);
	}
}
