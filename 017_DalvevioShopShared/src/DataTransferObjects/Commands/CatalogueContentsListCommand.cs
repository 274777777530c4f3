/*
 * Catalogue list command that also names one catalogue by numeric id and a testing group.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects.Commands
{
    public class CatalogueContentsListCommand : CatalogueListCommand
    {
        public long CatalogueIdentifier { get; set; }

        public string TestingGroupIdentifier { get; set; }
    }
}
