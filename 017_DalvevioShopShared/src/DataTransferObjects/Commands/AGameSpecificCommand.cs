/*
 * Base for command objects that carry a game identifier.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects.Commands
{
    public class AGameSpecificCommand
    {
        public string GameIdentifier { get; set; }
    }
}
