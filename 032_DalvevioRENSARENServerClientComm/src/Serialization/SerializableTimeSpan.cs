/*
 * Serializable TimeSpan holder that stores only Ticks and converts implicitly in both directions
 * through the SerializableDateExtensions methods.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Serialization
{
    public class SerializableTimeSpan
    {
        public long Ticks { get; set; }

        public static implicit operator System.TimeSpan(SerializableTimeSpan timeSpan)
        {
            // Converting a null instance throws, because the extension method reads Ticks.
            return timeSpan.ToTimeSpan();
        }

        public static implicit operator SerializableTimeSpan(System.TimeSpan timeSpan)
        {
            return timeSpan.AsSerializableTimeSpan();
        }
    }
}
