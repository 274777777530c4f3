using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop
{
	/// <summary>
	/// Provides the ability to request data about the shop   
	/// </summary>
	public interface IItemShopService
	{
		/// <summary>
		/// Resolves once the shop data has loaded.
		/// </summary>
		IPromise<IEnumerable<ShopItem>> Items { get; }
	}
}
