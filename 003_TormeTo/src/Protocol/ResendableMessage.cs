/*
 * Pairs a message number with its ByteData. Both properties are set only by the constructor and
 * can't be reassigned afterwards.
 */
using TormeTo.Networking.LowLevel;

namespace TormeTo.Protocol
{
    public class ResendableMessage
    {
        public ulong MessageNumber { get; private set; }

        public ByteData Message { get; private set; }

        public ResendableMessage(ulong messageNumber, ByteData message)
        {
            MessageNumber = messageNumber;
            Message = message;
        }
    }
}
