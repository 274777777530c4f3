/*
 * Editable discount that applies a percentage to one currency over a time interval.
 */
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects.Editing
{
    public class DiscountDto : AStandardEntity
    {
        public DiscountDto ()
        {
            // Period starts as a new interval, not null, with both bounds at the default DateTime.
            Period = new TimeIntervalDto ();
        }

        public string AffectedCurrency { get; set; }

        public double Percentage { get; set; }
        
        public TimeIntervalDto Period { get; set; }
    }
}
