/*
 * Editable catalogue definition for one game, with a name, opening-hour intervals and item group
 * variations.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class CatalogueDto : ANamedEntity, IGameSpecific
    {
        public CatalogueDto ()
        {
            // Both lists start empty rather than null, so entries can be added to them at once.
            OpeningHours = new List<TimeIntervalDto> ();
            ContentVariations = new List<ItemGroupDto> ();
        }

        public List<TimeIntervalDto> OpeningHours { get; set; }

        public string ExternalGameIdentifier { get; set; }

        public List<ItemGroupDto> ContentVariations { get; set; }
    }
}
