using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop
{
	/// <summary>
	/// Provides a containment for a catalogue service
	/// </summary>
	public interface ICatalogueServiceProxyContainment
	{
		/// <summary>
		/// Gets the catalogues.
		/// </summary>
		/// <value>
		/// The catalogues.
		/// </value>
		IPromise<IEnumerable<CatalogueDescriptionDto>> Catalogues { get; }

		/// <summary>
		/// Gets the items from.
		/// </summary>
		/// <param name="catalogue">The catalogue.</param>
		/// <returns>
		/// a promise of a catalogue of items.
		/// </returns>
		IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(CatalogueDescriptionDto catalogue);

		/// <summary>
		/// Same arguments as IItemShopController.GetRotationFor; the first is a game identifier.
		/// </summary>
		IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier, IEnumerable<string> excludedItems);
	}
}
