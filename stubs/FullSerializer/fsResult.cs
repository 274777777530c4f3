// Stand-in for FullSerializer's fsResult: whether a step succeeded, and the messages gathered on
// the way (a failure's reason, or notes of parts that were skipped).
using System;
using System.Collections.Generic;

namespace FullSerializer
{
    public sealed class fsResult
    {
        private readonly List<string> mMessages = new List<string>();
        private bool mSucceeded = true;

        /// <summary>
        /// A fresh successful result (each call gives a new instance, since results gather messages).
        /// </summary>
        public static fsResult Success
        {
            get { return new fsResult(); }
        }

        public static fsResult Fail(string message)
        {
            var result = new fsResult { mSucceeded = false };
            result.mMessages.Add(message);
            return result;
        }

        public bool Succeeded { get { return mSucceeded; } }

        public bool Failed { get { return !mSucceeded; } }

        /// <summary>
        /// Throws with the gathered messages when the step failed; returns this result otherwise.
        /// </summary>
        public fsResult AssertSuccess()
        {
            if (!mSucceeded) throw new InvalidOperationException(FormattedMessages);
            return this;
        }

        public string FormattedMessages
        {
            get { return string.Join(",\n", mMessages); }
        }

        /// <summary>
        /// Takes over the other result's messages; this result's success does not change.
        /// </summary>
        public void AddMessages(fsResult other)
        {
            if (other == null) return;
            mMessages.AddRange(other.mMessages);
        }

        /// <summary>
        /// Takes over the other result's messages and its failure.
        /// </summary>
        internal fsResult Merge(fsResult other)
        {
            if (other == null) return this;
            mMessages.AddRange(other.mMessages);
            mSucceeded &= other.mSucceeded;
            return this;
        }

        internal void AddMessage(string message)
        {
            mMessages.Add(message);
        }

        public override string ToString()
        {
            return (mSucceeded ? "Success" : "Failure") + (mMessages.Count > 0 ? ": " + FormattedMessages : string.Empty);
        }
    }
}
