// Stand-in for the Unity engine's coroutine types (Coroutine, the yield instructions, AsyncOperation):
// a coroutine is stepped by PlayerLoop once a frame until what it yielded is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal readonly string mMethodName;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal bool mDone;
        internal object mWait;
        internal float mWaitUntil;
        internal int mLastStepFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            mOwner = owner;
            mRoutine = routine;
            mMethodName = methodName;
            if (routine != null) mStack.Push(routine); else mDone = true;
        }

        /// <summary>Whether what the routine waits on is over (endOfFrame: the frame's last phase).</summary>
        internal bool Ready(bool endOfFrame)
        {
            if (mDone) return false;
            var w = mWait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.frameCount <= mLastStepFrame) return false;
            // WaitForFixedUpdate resumes at the next ordinary step here, like a plain null yield,
            // unlike Unity, which resumes the routine after the next FixedUpdate.
            if (w == null || w is WaitForFixedUpdate) return true;
            if (w is WaitForSeconds) return Time.time >= mWaitUntil;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is Coroutine co) return co.mDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Advance()
        {
            mLastStepFrame = Time.frameCount;
            while (!mDone)
            {
                var top = mStack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); mDone = true; return; }
                if (!moved)
                {
                    mStack.Pop();
                    if (mStack.Count == 0) { mDone = true; mWait = null; }
                    continue;
                }
                var y = top.Current;
                // A custom yield instruction (a WWW) is asked from the next frame on, as the engine asks it
                // after Update, so a routine never resumes inside the StartCoroutine that began it.
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { mStack.Push(nested); continue; }
                mWait = y;
                if (y is WaitForSeconds ws) mWaitUntil = Time.time + ws.mSeconds;
                if (y is Coroutine co && co.mDone) continue;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float mUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (mUntil < 0f) mUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < mUntil) return true;
                mUntil = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;
        public WaitUntil(Func<bool> predicate) { mPredicate = predicate; }
        public override bool keepWaiting { get { return !mPredicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> mPredicate;
        public WaitWhile(Func<bool> predicate) { mPredicate = predicate; }
        public override bool keepWaiting { get { return mPredicate(); } }
    }

    /// <summary>A job that finishes later (a scene load, a bundle load); done is set by its maker.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool mDone;
        private float mProgress;
        private Action<AsyncOperation> mCompleted;
        public bool isDone { get { return mDone; } }
        public float progress { get { return mDone ? 1f : mProgress; } internal set { mProgress = value; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (mDone) value(this); else mCompleted += value; }
            remove { mCompleted -= value; }
        }
        internal void Finish()
        {
            if (mDone) return;
            mDone = true;
            var c = mCompleted; mCompleted = null;
            c?.Invoke(this);
        }
    }
}
