namespace TormeTo.Utils
{
    /// <summary>
    /// One block waiting in a connector's write queue: the first Count bytes of Buffer.
    /// </summary>
    public class MessageBuffer
    {
        public byte[] Buffer { get; private set; }

        public int Count { get; private set; }

        public MessageBuffer(byte[] buffer, int count)
        {
            Buffer = buffer;
            Count = count;
        }
    }
}
