// Stand-in for the Unity engine's player loop: holds the live behaviours and steps one frame at a
// time (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, destruction),
// advancing Time, with the main thread's SynchronizationContext current while a frame or a script's
// message runs (what is posted to it runs at the next frame's start). A host program drives it with
// PlayerLoop.Step()/RunFrames(n)/Run(); Application.Quit sets PlayerLoop.QuitRequested, which ends Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Due; public float Repeat; public bool Cancelled; }

        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> sToStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sRoutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Action> sFrameJobs = new List<Action>();
        private static readonly Stopwatch sWall = Stopwatch.StartNew();
        private static double sLastWall;
        private static bool sInFrame;

        /// <summary>Seconds one frame lasts on the stand-in's clock (when UseWallClock is off).</summary>
        public static float FrameTime = 1f / 60f;
        /// <summary>When on, a frame lasts the real time since the last frame.</summary>
        public static bool UseWallClock;
        /// <summary>Set by Application.Quit; Run stops, Step does nothing more.</summary>
        public static bool QuitRequested { get; private set; }
        /// <summary>Whether a frame is being stepped now.</summary>
        public static bool InFrame { get { return sInFrame; } }

        /// <summary>Steps frames until Application.Quit or maxFrames; returns the frames stepped.</summary>
        public static int Run(int maxFrames = int.MaxValue, Func<bool> until = null)
        {
            int n = 0;
            while (!QuitRequested && n < maxFrames && (until == null || !until())) { Step(); n++; }
            return n;
        }

        /// <summary>Steps n frames (fewer if Application.Quit is called).</summary>
        public static void RunFrames(int n) { Run(n); }

        /// <summary>Steps one frame.</summary>
        public static void Step()
        {
            if (QuitRequested) return;
            var outside = UnitySynchronizationContext.Enter();
            sInFrame = true;
            try
            {
                // Each frame lasts a fixed FrameTime unless UseWallClock is on. Unity always takes
                // a frame's length from real elapsed time.
                float dt = FrameTime;
                if (UseWallClock)
                {
                    double now = sWall.Elapsed.TotalSeconds;
                    dt = (float)Math.Max(0.0, now - sLastWall);
                    sLastWall = now;
                }
                Time.Advance(dt);

                foreach (var job in TakeJobs()) Guard(job);

                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
                {
                    Time.mFixedTime += Time.fixedDeltaTime;
                    Time.mInFixed = true;
                    foreach (var b in Snapshot()) if (b.isActiveAndEnabled && b.mStarted) Call(b, "FixedUpdate");
                    Time.mInFixed = false;
                }
                foreach (var b in Snapshot())
                {
                    if (!b.isActiveAndEnabled) continue;
                    if (!b.mStarted) CallStart(b);
                    if (b.isActiveAndEnabled && !b.mDestroyed) Call(b, "Update");
                }
                RunInvokes();
                RunRoutines(false);
                foreach (var b in Snapshot()) if (b.isActiveAndEnabled && b.mStarted) Call(b, "LateUpdate");
                RunRoutines(true);
                RunDestroys();
            }
            finally { sInFrame = false; SynchronizationContext.SetSynchronizationContext(outside); }
        }

        /// <summary>Ends the loop (what Application.Quit does): OnApplicationQuit on every behaviour.</summary>
        internal static void RequestQuit()
        {
            if (QuitRequested) return;
            // Only OnApplicationQuit runs here. Unity goes on to disable and destroy the scene's
            // objects as the player shuts down, but quitting in this stub sends no OnDisable or
            // OnDestroy.
            foreach (var b in Snapshot()) Call(b, "OnApplicationQuit");
            QuitRequested = true;
        }

        /// <summary>Destroys every live object and sets the clock and the quit flag back (for a fresh run).</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.sLive.Where(g => g.transform.parent == null).ToList()) Object.DestroyNow(go);
            GameObject.sLive.Clear();
            sBehaviours.Clear(); sToStart.Clear(); sRoutines.Clear(); sInvokes.Clear(); sDestroyQueue.Clear();
            lock (sFrameJobs) sFrameJobs.Clear();
            Object.sLooseObjects.Clear();
            Time.ResetClock();
            QuitRequested = false;
        }

        /// <summary>Runs an action at the start of the next frame (thread-safe; used by loads and web requests).</summary>
        internal static void AtNextFrame(Action job) { lock (sFrameJobs) sFrameJobs.Add(job); }

        private static List<Action> TakeJobs()
        {
            lock (sFrameJobs) { var jobs = sFrameJobs.ToList(); sFrameJobs.Clear(); return jobs; }
        }

        private static List<MonoBehaviour> Snapshot() { return sBehaviours.ToList(); }

        private static void RunStarts()
        {
            foreach (var b in sToStart.ToList())
                if (!b.mStarted && b.isActiveAndEnabled && !b.mDestroyed) CallStart(b);
            sToStart.RemoveAll(b => b.mStarted || b.mDestroyed);
        }

        private static void CallStart(MonoBehaviour b)
        {
            b.mStarted = true;
            Call(b, "Start");
        }

        private static void RunInvokes()
        {
            foreach (var e in sInvokes.ToList())
            {
                if (e.Cancelled || Object.IsNull(e.Owner)) { e.Cancelled = true; continue; }
                if (Time.time < e.Due) continue;
                if (e.Repeat > 0f) e.Due += e.Repeat; else e.Cancelled = true;
                if (!MessageCalls.Invoke(e.Owner, e.Method, null))
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
            }
            sInvokes.RemoveAll(e => e.Cancelled);
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in sRoutines.ToList())
                if (!c.mDone && c.Ready(endOfFrame)) c.Advance();
            sRoutines.RemoveAll(c => c.mDone);
        }

        private static void RunDestroys()
        {
            var due = sDestroyQueue.Where(p => p.Value <= Time.time).ToList();
            sDestroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) Object.DestroyNow(p.Key);
        }

        // ---- what the object model asks of the loop ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (delay <= 0f && !sInFrame) { Object.DestroyNow(obj); return; }
            sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void StartRoutine(Coroutine c)
        {
            sRoutines.Add(c);
            c.Advance();
            c.mLastStepFrame = Time.frameCount;
        }

        internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in sRoutines) if (c.mOwner == (object)owner && which(c)) c.mDone = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            sInvokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + delay, Repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            foreach (var e in sInvokes) if (e.Owner == (object)owner && (method == null || e.Method == method)) e.Cancelled = true;
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return sInvokes.Any(e => !e.Cancelled && e.Owner == (object)owner && (method == null || e.Method == method));
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                CallAwake(b);
                if (b.mEnabled && !b.mDestroyed && c.gameObject.activeInHierarchy) CallEnable(b);
            }
        }

        internal static void CallAwake(Behaviour b)
        {
            if (b.mAwoken) return;
            b.mAwoken = true;
            if (b is MonoBehaviour mb) sBehaviours.Add(mb);
            Call(b, "Awake");
        }

        internal static void CallEnable(Behaviour b)
        {
            CallAwake(b);
            if (b.mEnabledCalled || b.mDestroyed) return;
            b.mEnabledCalled = true;
            Call(b, "OnEnable");
            if (b is MonoBehaviour mb && !mb.mStarted && !sToStart.Contains(mb)) sToStart.Add(mb);
        }

        internal static void CallDisable(Behaviour b)
        {
            if (!b.mEnabledCalled) return;
            b.mEnabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void CallDestroy(Component c)
        {
            if (c is Behaviour b && b.mAwoken) Call(b, "OnDestroy");
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb, r => true);
                CancelInvokes(mb, null);
                sBehaviours.Remove(mb);
                sToStart.Remove(mb);
            }
        }

        /// <summary>activeInHierarchy of a GameObject and all below it, before a change.</summary>
        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
        {
            var list = new List<KeyValuePair<GameObject, bool>>();
            Collect(root, list);
            return list;
        }
        private static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            foreach (var child in go.transform.mChildren) Collect(child.gameObject, list);
        }

        /// <summary>Runs Awake/OnEnable or OnDisable where activeInHierarchy changed.</summary>
        internal static void ApplyActivation(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var pair in before)
            {
                var go = pair.Key;
                if (!go.mLive || go.mDestroyed) continue;
                bool now = go.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (var c in go.mComponents.ToList())
                {
                    if (!(c is Behaviour b) || b.mDestroyed) continue;
                    if (now)
                    {
                        if (!go.activeInHierarchy) break;
                        CallAwake(b);
                        if (b.mEnabled && go.activeInHierarchy) CallEnable(b);
                    }
                    else
                    {
                        if (b.mEnabled) CallDisable(b);
                        if (b is MonoBehaviour mb) StopRoutines(mb, r => true);
                    }
                }
            }
        }

        private static readonly object[] sNoArgs = new object[0];

        /// <summary>Calls a lifecycle method by name when the behaviour's type has one (an IEnumerator
        /// Start runs as a coroutine); an exception is logged, as the engine does, and the frame goes on.</summary>
        internal static void Call(Behaviour b, string method)
        {
            var m = MessageCalls.Find(b.GetType(), method, 0);
            if (m == null) return;
            var outside = UnitySynchronizationContext.Enter();
            try
            {
                var result = m.Invoke(b, sNoArgs);
                if (result is IEnumerator routine && b is MonoBehaviour mb && !mb.mDestroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, b); }
            finally { SynchronizationContext.SetSynchronizationContext(outside); }
        }

        private static void Guard(Action job)
        {
            try { job(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static class Time
    {
        internal static float mTime, mUnscaledTime, mDeltaTime, mUnscaledDeltaTime, mFixedTime, mTimeSinceLevelLoad, mLevelLoadTime;
        internal static bool mInFixed;
        private static float sTimeScale = 1f;

        public static float time { get { return mTime; } }
        /// <summary>
        /// This returns the float clock widened to double, so it carries only float precision. In
        /// Unity, timeAsDouble is kept as a double.
        /// </summary>
        public static double timeAsDouble { get { return mTime; } }
        public static float unscaledTime { get { return mUnscaledTime; } }
        public static float deltaTime { get { return mInFixed ? fixedDeltaTime : mDeltaTime; } }
        public static float unscaledDeltaTime { get { return mUnscaledDeltaTime; } }
        /// <summary>
        /// This gives the last frame's scaled delta with no smoothing. Unity smooths deltaTime over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return mDeltaTime; } }
        public static float fixedTime { get { return mFixedTime; } }
        /// <summary>
        /// This returns the scaled fixed clock, which follows timeScale. In Unity,
        /// fixedUnscaledTime ignores timeScale.
        /// </summary>
        public static float fixedUnscaledTime { get { return mFixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// This value is stored but never read, and Advance does not cap a frame's delta at it.
        /// Unity limits how far the clock moves in one frame to maximumDeltaTime.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeSinceLevelLoad { get { return mTime - mLevelLoadTime; } }
        /// <summary>
        /// This returns the stepped, unscaled frame clock rather than real time since startup, as
        /// Unity does. It does not move inside a frame, and with UseWallClock off it follows
        /// FrameTime.
        /// </summary>
        public static float realtimeSinceStartup { get { return mUnscaledTime; } }
        public static int frameCount { get; private set; }
        public static int renderedFrameCount { get { return frameCount; } }
        /// <summary>
        /// This value is stored but ignored. In Unity, a non-zero value makes each frame advance
        /// time by exactly 1/captureFramerate.
        /// </summary>
        public static int captureFramerate { get; set; }
        public static bool inFixedTimeStep { get { return mInFixed; } }
        public static float timeScale
        {
            get { return sTimeScale; }
            set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); sTimeScale = value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            mUnscaledDeltaTime = dt;
            mUnscaledTime += dt;
            mDeltaTime = dt * sTimeScale;
            mTime += mDeltaTime;
        }

        internal static void LevelLoaded() { mLevelLoadTime = mTime; }

        internal static void ResetClock()
        {
            mTime = mUnscaledTime = mDeltaTime = mUnscaledDeltaTime = mFixedTime = mLevelLoadTime = 0f;
            frameCount = 0;
            sTimeScale = 1f;
        }
    }
}
