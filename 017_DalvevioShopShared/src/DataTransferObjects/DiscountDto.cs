/*
 * Discount given as a double amount for one currency.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public class DiscountDto
    {
        public string Currency { get; set; }

        public double Discount { get; set; }
    }
}
