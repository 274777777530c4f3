/*
 * Editable listing that places one item with string-keyed prices, string properties and discounts,
 * and that can be disabled.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class ItemListingDto : AStandardEntity
    {
        public ItemListingDto ()
        {
            // Prices, Properties and Discounts start as empty collections, while Item stays null
            // until it is set.
            Prices = new Dictionary <string, long> ();
            Properties = new Dictionary<string, string> ();
            Discounts = new List<DiscountDto>();
        }

        public bool IsDisabled { get; set; }

        public ItemDto Item { get; set; }

        public Dictionary <string, long> Prices { get; set; }

        public Dictionary<string, string> Properties { get; set; }

        public IList<DiscountDto> Discounts { get; set; }
    }
}
