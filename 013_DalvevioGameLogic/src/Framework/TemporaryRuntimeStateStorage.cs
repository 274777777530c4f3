using System.Collections.Generic;

namespace Dalvevio.GameLogic.Framework
{
    /// <summary>
    /// Stores temporary runtime states per sender on a stack.
    /// </summary>
    public class TemporaryRuntimeStateStorage
    {
        /// <summary>
        /// Value can be null.
        /// </summary>
        private readonly Dictionary<object, Stack<object>> mState =
            new Dictionary<object, Stack<object>>();

        /// <summary>
        /// Each sender has its own stack, so nested pushes come back out in reverse order. Keys are
        /// matched with the sender's own Equals.
        /// </summary>
        public void PushState(object sender, object state)
        {
            if(!mState.ContainsKey(sender))
            {
                mState.Add(sender, new Stack<object>());
            }
            mState[sender].Push(state);
        }

        /// <summary>
        /// This throws KeyNotFoundException for a sender that was never pushed,
        /// InvalidOperationException when its stack is empty, and InvalidCastException when T does
        /// not match. Call HasStateFor first.
        /// </summary>
        public T PopState<T>(object sender)
        {
            return (T)mState[sender].Pop();
        }

        /// <summary>
        /// A sender whose stack has been emptied stays in the dictionary but counts as having no
        /// state.
        /// </summary>
        public bool HasStateFor(object sender)
        {
            return mState.ContainsKey(sender) && 0 < mState[sender].Count;
        }

    }
}
