/*
 * Editing command that pairs an item group variation with the numeric id of its target catalogue.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing.Commands
{
    public class AddVariationToCatalogueCommandDto
    {
        public ItemGroupDto Variation { get; set; }

        public long CatalogueId { get; set; }
    }
}
