/*
 * Game-specific request for a named rotation for one player, with items to exclude and a maximum
 * item count.
 */
using System.Collections.Generic;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Commands
{
    public class RotationGetCommand : AGameSpecificCommand
    {
        public string RotationName { get; set; }

        public string PlayerIdentifier { get; set; }

        public List<string> ExcludedItems { get; set; }

        public int MaximumItems { get; set; }
    }
}
