// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): coroutines, Invoke and the message
// calls; the lifecycle calls themselves are made by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NoClone] internal bool mStarted;
        /// <summary>
        /// This flag is only stored. Nothing reads it to skip a GUI layout pass as Unity does.
        /// </summary>
        public bool useGUILayout { get; set; } = true;
        /// <summary>
        /// This flag is only stored. No script runs outside play mode because of it, unlike Unity,
        /// where setting it makes the script run in the editor.
        /// </summary>
        public bool runInEditMode { get; set; }

        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled && mGameObject != null && mGameObject.mLive && !mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, null);
            PlayerLoop.StartRoutine(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = MessageCalls.Find(GetType(), methodName, value);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            var c = new Coroutine(this, routine, methodName);
            PlayerLoop.StartRoutine(c);
            return c;
        }
        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopRoutines(this, c => c.mRoutine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) PlayerLoop.StopRoutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { PlayerLoop.StopRoutines(this, c => c.mMethodName == methodName); }
        public void StopAllCoroutines() { PlayerLoop.StopRoutines(this, c => true); }

        // ---- invoke ----
        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }
    }

    /// <summary>Calls methods by name, as SendMessage, Invoke and the lifecycle do (cached per type).</summary>
    internal static class MessageCalls
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> sCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name on the type or its bases, taking no argument (args 0),
        /// one argument (args 1), or either (args -1, the one-argument form first).</summary>
        internal static MethodInfo Find(Type type, string name, int args)
        {
            lock (sCache)
            {
                var key = (type, name, args);
                if (sCache.TryGetValue(key, out var m)) return m;
                m = null;
                for (var t = type; t != null && m == null && t != typeof(object); t = t.BaseType)
                    foreach (var cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (cand.Name != name || cand.IsGenericMethodDefinition) continue;
                        int n = cand.GetParameters().Length;
                        if (args == 0 && n == 0 || args == 1 && n == 1) { m = cand; break; }
                        if (args == -1 && n <= 1 && (m == null || n == 1)) m = cand;
                    }
                return sCache[key] = m;
            }
        }

        internal static MethodInfo Find(Type type, string name, object value)
        {
            var m = value != null ? Find(type, name, 1) : null;
            return m ?? Find(type, name, 0) ?? Find(type, name, 1);
        }

        /// <summary>Calls the named method on the target; true when it has one.</summary>
        internal static bool Invoke(object target, string name, object value)
        {
            var m = Find(target.GetType(), name, -1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }
    }
}
