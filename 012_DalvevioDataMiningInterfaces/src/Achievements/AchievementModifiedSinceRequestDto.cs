using System;
using System.Globalization;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    /// <summary>
    /// Request object for GET query for achievements modified since specific date.
    /// </summary>
    public class AchievementModifiedSinceRequestDto
    {
        public string ModifiedSince { get; set; }

        public AchievementModifiedSinceRequestDto(DateTime modifiedSince)
        {
            // Fixed invariant format with seven fractional digits, the full DateTime tick
            // precision, so a timestamp carried through the query string does not lose ticks.
            // Example: 2:05:09 PM becomes "…14:05:09.0000000". The DateTimeKind is not written.
            ModifiedSince = modifiedSince.ToString("MM/dd/yyyy HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
        }
    }
}
