/*
 * Keeps the most recent numbered messages, up to a set count, so the ones after a given number can
 * be fetched for resending. Adding and fetching both lock on one shared object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TormeTo.Networking.LowLevel;

namespace TormeTo.Protocol
{
    public class ReconnectMessageBuffer
    {
        private readonly int mMaximumSize;
        private readonly LinkedList<ResendableMessage> mBuffer = new LinkedList<ResendableMessage>();
        private readonly Object mLocker = new Object();

        public ReconnectMessageBuffer(int maximumSize)
        {
            this.mMaximumSize = maximumSize;
        }

        public void AddMessage(ulong msgNo, Networking.LowLevel.ByteData msg)
        {
            lock (mLocker)
            {
                ReduceBufferIfOverFlow();
                AddToBuffer(msg, msgNo);
            }
        }

        private void ReduceBufferIfOverFlow()
        {
            // Removes the oldest entries until there is room for one more. For example, with a
            // maximum of 3 and three messages stored, the first is removed before the fourth is
            // added.
            while (mBuffer.Count >= mMaximumSize)
            {
                mBuffer.RemoveFirst();
            }
        }

        private void AddToBuffer(ByteData msg, ulong msgNo)
        {
            mBuffer.AddLast(new ResendableMessage(msgNo, msg));
        }

        public IEnumerable<ResendableMessage> GetMessagesAfter(ulong msgNo)
        {
            ResendableMessage[] result;
            lock (mLocker)
            {
                // Returns the messages numbered above msgNo in their stored order. It then empties
                // the whole buffer, older messages included, so a second call returns nothing
                // until new messages are added.
                result = (from m in mBuffer where m.MessageNumber > msgNo select m).ToArray();
                mBuffer.Clear();
            }
            return result;
        }
    }
}
