namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Integer formatting helpers for rank labels.
    /// </summary>
    public static class IntExtensions
    {
        /// <summary>
        /// Formatting extension that returns numbers with ranking/ordinal suffix.
        /// </summary>
        /// <param name="self">The number that should recieve a ranking/ordinal suffix.</param>
        /// <returns>String of the number with the ranking/ordinal suffix attached.</returns>
        public static string AsRank(this int self)
        {
            // Takes the last two digits so that 11 to 13 fall to the "th" default, while from 21
            // on only the last digit counts: 112 gives 12 and "112th", 121 gives 1 and "121st".
            var x = (self % 100) > 20 ? self % 10 : self % 100;

            string rankFormat;
            switch (x)
            {
                // Only -1 itself reaches this case, because C# remainders keep the sign; it
                // returns "..." with no number. Other negatives give a negative x and fall to
                // "th".
                case -1:
                    rankFormat = "...";
                    break;
                case 1:
                    rankFormat = "{0}st";
                    break;
                case 2:
                    rankFormat = "{0}nd";
                    break;
                case 3:
                    rankFormat = "{0}rd";
                    break;
                //4, 5, 6, 7, 8, 9...
                default:
                    rankFormat = "{0}th";
                    break;
            }

            return string.Format(rankFormat, self);
        }
    }
}
