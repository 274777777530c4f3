/*
 * Editable item for one game, with a name, an external identifier, a category and the game's
 * external identifier.
 */
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class ItemDto : ANamedEntity, IGameSpecific
    {
        public string ExternalIdentifier { get; set; }

        public string Category { get; set; }

        public string ExternalGameIdentifier { get; set; }
    }
}
