/*
 * Holds MessageReader objects in a ThreadSafeList and passes add and takeFront straight through to
 * it.
 */
using TormeTo.Collections;

namespace TormeTo.Protocol
{
	public class HoldBackList
	{
		public HoldBackList()
        {
            list_ = new ThreadSafeList<MessageReader>();
        }

        public void add(MessageReader stream)
        {
            list_.add(stream);
        }

        public MessageReader takeFront()
        {
            return list_.takeFront();
        }

		private ThreadSafeList<MessageReader> list_;
	}
}
