/*
 * Catalogue entry sent to clients, holding an identifier, string-keyed prices, optional original
 * prices, the discounts applied and free-form string properties.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public class CatalogueEntryDto
    {
        public CatalogueEntryDto ()
        {
            // Prices, SpecialProperties and DiscountsApplied start as empty collections, but
            // OriginalPrices stays null until it is set.
            Prices = new Dictionary <string, long> ();
            SpecialProperties = new Dictionary <string, string>();
            DiscountsApplied = new List<DiscountDto>();
        }

        public string Identifier { get; set; }

        public Dictionary <string, long> Prices { get; set; }

        public Dictionary <string, long> OriginalPrices { get; set; }

        public List<DiscountDto> DiscountsApplied { get; set; }

        public Dictionary<string, string> SpecialProperties { get; set; }

        public override string ToString ()
        {
            return String.Format ("Entry {0}", Identifier);
        }
    }
}
