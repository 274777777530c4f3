/*
 * Catalogue list command that adds nothing beyond the inherited game identifier.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects.Commands
{
    public class CatalogueListCommand : AGameSpecificCommand
    {
    }
}
