namespace RENSAREN.ServerClientCommons.Gameworld.Utilities
{
    using System;

    /// <summary>
    /// Extensions for the <see cref="DateTime"/> type.
    /// Almost all of these methods assume that <see cref="DateTime.Kind"/> does not
    /// matter for specified arguments. The Kind specified in these args will be ignored
    /// and the local DateTime used instead.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Returns the next DateTime object of the specified time.
        /// </summary>
        /// <param name="dateTime">
        /// The original DateTime object.
        /// </param>
        /// <param name="hour">
        /// An integer value, which specifies the time hour part.
        /// </param>
        /// <param name="minute">
        /// An integer value, which specifies the time minute part.
        /// </param>
        /// <param name="second">
        /// An integer value, which specifies the time second part.
        /// </param>
        /// <returns>
        /// A newly constructed object, which represents a time, which was not "yet" on this day.
        /// </returns>
        public static DateTime GetNextDateForTime(this DateTime dateTime, int hour, int minute, int second)
        {
            // The date part comes from the argument and the time from the parameters, and the
            // result always has the default Kind. Hours, minutes or seconds out of range throw.
            var specifiedTimeOnDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hour, minute, second);

            // Only a time strictly earlier than the argument rolls over to the next day; equal
            // returns the same day. For example, 18:30 with 08:00:00 gives 08:00 tomorrow.
            return dateTime > specifiedTimeOnDate ? specifiedTimeOnDate.Add(TimeSpan.FromDays(1)) : specifiedTimeOnDate;
        }
    }
}
