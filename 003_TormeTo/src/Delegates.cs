/*
 * Declares three callback signatures, taking a ulong, a MessageReader or a ThreadSafeSet of
 * strings.
 */
using TormeTo.Protocol;
using TormeTo.Collections;

namespace TormeTo
{
    public class Delegates
    {
        public delegate void UlongDelegate(ulong reader);
        public delegate void MessageReaderDelegate(MessageReader reader);
        public delegate void StringListDelegate(ThreadSafeSet<string> reader);
    }
}
