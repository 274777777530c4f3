/*
 * Tracks an offset in milliseconds between the local UTC clock and a reference clock, and reports
 * local time plus that offset. The offset is set either by an exchange that starts with startNTP
 * and ends with setSyncedTimeNTP, or directly from a given time.
 */
using System;
using TormeTo.Protocol.APlayLevel;

namespace TormeTo.Utils
{
    public class SyncedTime
    {
        private DateTime highestDate;

        private DateTime startDate;

        private double syncedTimeAdd;

        private double startTime;

        private DateTime ntp_t0;

        private double highestTime;

        private double lowestNtpRoundTrip;

        private bool first;

        public SyncedTime()
        {
            lowestNtpRoundTrip = Double.MaxValue;
            syncedTimeAdd = 0;
            startTime = GetMsTime();
            startDate = DateTime.UtcNow;
            highestDate = startDate;
            highestTime = 0;
            first = true;
        }

        public static double GetMsTime()
        {
            // Integer division truncates to whole milliseconds counted from year 1 before the
            // value becomes a double.
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static string GetMsTimeAsString()
        {
            return GetMsTime().ToString();
        }

        public static APDateTime GetAPDateTime()
        {
            DateTime now = System.DateTime.UtcNow;
            // Each UTC field is narrowed into the byte or ushort fields of APDateTime.
            return new APDateTime(
                (byte)now.Day,
                (byte)now.Month,
                (ushort)now.Year,
                (byte)now.Hour,
                (byte)now.Minute,
                (byte)now.Second,
                (ushort)now.Millisecond);
        }

        public APDateTime startNTP()
        {
            // Records the send time that setSyncedTimeNTP uses to measure the round trip, so
            // startNTP must be called before setSyncedTimeNTP.
            ntp_t0 = DateTime.UtcNow;

            return GetAPDateTime();
        }

        public double setSyncedTimeNTP(APDateTime t1, APDateTime t2)
        {
            double roundTrip = (DateTime.UtcNow - ntp_t0).TotalMilliseconds;

            // The offset changes only when this round trip is shorter than every earlier one. For
            // example, if t2 reads 12:00:00.000 and the round trip is 40 ms, the reference time is
            // taken as 12:00:00.020 and the offset becomes that time minus local now.
            if (roundTrip < lowestNtpRoundTrip)
            {
                lowestNtpRoundTrip = roundTrip;

                DateTime ntpTime = new DateTime(t2.year, t2.month, t2.day, t2.hours, t2.minutes, t2.seconds, t2.miliseconds, DateTimeKind.Utc);
                ntpTime = ntpTime.AddMilliseconds(roundTrip / 2);

                syncedTimeAdd = (ntpTime - DateTime.UtcNow).TotalMilliseconds;
            }

            if (first == true)
            {
                double time = GetMsTime() + syncedTimeAdd;
                highestTime = time;
                first = false;
            }

            return roundTrip;
        }

        public void setSyncedTime(APDateTime serverTime)
        {
            DateTime ntpTime = new DateTime(serverTime.year, serverTime.month, serverTime.day, serverTime.hours, serverTime.minutes, serverTime.seconds, serverTime.miliseconds, DateTimeKind.Utc);

            // Unlike setSyncedTimeNTP, this ignores travel time and replaces the offset
            // unconditionally.
            syncedTimeAdd = (ntpTime - DateTime.UtcNow).TotalMilliseconds;
        }

        public void setSyncedTime(DateTime currentTime)
        {
            // The offset is the given time in milliseconds minus local milliseconds, both counted
            // from the same epoch as GetMsTime.
            syncedTimeAdd = currentTime.Ticks / TimeSpan.TicksPerMillisecond - GetMsTime();
        }

        public DateTime getSyncedTime()
        {
            double time = GetMsTime() + syncedTimeAdd;

            // highestTime keeps the largest value computed so far, while the returned time is the
            // current value itself.
            if (highestTime < time)
            {
                highestTime = time;
            }

            // The cast truncates time to whole milliseconds before it is converted to ticks.
            return new DateTime((long)time * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }


    }

}
