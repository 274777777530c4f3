/*
 * Editable rotation for one game, holding a validity period, a duration per slot, and slots stored
 * as three nested lists of items.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class RotationDto : ANamedEntity, IGameSpecific
    {
        public RotationDto()
        {
            // Slots starts as an empty outer list, and ValidPeriod stays null until it is set.
            Slots = new List<List<List<ItemDto>>>();
        }

        public TimeIntervalDto ValidPeriod { get; set; }

        public TimeSpan DurationPerSlot { get; set; }
        
        public List<List<List<ItemDto>>> Slots { get; set; }

        public string ExternalGameIdentifier { get; set; }
    }
}
