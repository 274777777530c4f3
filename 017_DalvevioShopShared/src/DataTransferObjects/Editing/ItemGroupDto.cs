/*
 * Group of item listings tied to an external testing group identifier; Listings is null until it
 * is assigned.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class ItemGroupDto : AStandardEntity
    {
        public string TestingGroupExternalIdentifier { get; set; }

        public List<ItemListingDto> Listings { get; set; }
    }
}
