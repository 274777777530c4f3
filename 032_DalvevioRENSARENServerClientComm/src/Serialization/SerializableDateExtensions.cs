/*
 * Extension methods that convert DateTime and TimeSpan to and from their serializable forms, which
 * store only Ticks.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Serialization
{
    public static class SerializableDateExtensions
    {
        public static DateTime ToDateTime(this SerializableDateTime self)
        {
            // Ticks are always read back as UTC. AsSerializableDate converts to UTC first, so a
            // round trip keeps the same instant but returns a value of Kind Utc.
            return new DateTime(self.Ticks, DateTimeKind.Utc);
        }

        public static SerializableDateTime AsSerializableDate(this DateTime self)
        {
            return new SerializableDateTime { Ticks = self.ToUniversalTime().Ticks };
        }

        public static TimeSpan ToTimeSpan(this SerializableTimeSpan self)
        {
            return new TimeSpan(self.Ticks);
        }

        public static SerializableTimeSpan AsSerializableTimeSpan(this TimeSpan self)
        {
            return new SerializableTimeSpan { Ticks = self.Ticks };
        }
    }
}
