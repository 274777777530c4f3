// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object, with
// instantiation (cloning a GameObject with its components, their field values and its children, and
// a ScriptableObject with its serialized fields),
// destruction and the "destroyed object equals null" rule. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        private static int sNextId = 1;
        internal int mInstanceId = sNextId++;
        internal bool mDestroyed;
        private string mName = "";

        public virtual string name { get { return mName; } set { mName = value ?? ""; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return mInstanceId; }
        public override int GetHashCode() { return mInstanceId; }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            if (other == null) return mDestroyed;
            return false;
        }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- cloning ----
        /// <summary>Copy of a plain (non GameObject) object: its fields, with a new identity. A ScriptableObject's
        /// serialized fields are copied deeply, as the engine does.</summary>
        internal virtual Object CloneObject()
        {
            // Fields that are not serialized keep the original's values in this memberwise copy.
            // Unity's Instantiate leaves them as the new object's constructor and field
            // initializers set them.
            var copy = (Object)MemberwiseClone();
            copy.mInstanceId = sNextId++;
            copy.mDestroyed = false;
            if (copy is ScriptableObject) CopySerializedFields(copy, 0);
            return copy;
        }

        private static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Gives each serialized field (public or [SerializeField], not [NonSerialized] or readonly) a copy
        /// of its value; the other fields keep what the memberwise copy gave them.</summary>
        private static void CopySerializedFields(object copy, int depth)
        {
            for (var t = copy.GetType(); t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(copy, CopySerialized(f.GetValue(copy), depth));
        }

        /// <summary>Lists, arrays and [Serializable] classes of the program come back as new objects, each place its
        /// own, down to the engine's ten levels; engine objects, values and the rest come back as they are.</summary>
        private static object CopySerialized(object value, int depth)
        {
            if (value == null || value is Object || value is Delegate || depth >= 10) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                // An array of rank two or more is kept as a shallow copy. Unity does not serialize
                // multidimensional arrays, so its clone would not carry them over.
                if (array.Rank == 1)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopySerialized(array.GetValue(i), depth + 1), i);
                return copy;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopySerialized(item, depth + 1));
                return list;
            }
            if (type.IsValueType || type.Assembly == typeof(object).Assembly || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            object clone = sMemberwiseClone.Invoke(value, null);
            CopySerializedFields(clone, depth + 1);
            return clone;
        }

        public static Object Instantiate(Object original) { return InstantiateCore(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return InstantiateCore(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return InstantiateCore(original, parent, instantiateInWorldSpace, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return InstantiateCore(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return InstantiateCore(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)InstantiateCore(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)InstantiateCore(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)InstantiateCore(original, parent, worldPositionStays, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)InstantiateCore(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)InstantiateCore(original, parent, true, position, rotation); }

        private static Object InstantiateCore(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = GameObject.CloneHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) Component.CopyFields(c, (Component)pair.Value, map);
            var t = clone.transform;
            if (position.HasValue) { t.mLocalPosition = position.Value; t.mLocalRotation = rotation.Value; }
            if (parent != null) t.SetParentInternal(parent, worldStays || position.HasValue, false);
            clone.MakeLive();
            if (original is Component oc) return (Object)map[oc];
            return clone;
        }

        // ---- destruction ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored here. Unity refuses to destroy an asset unless it is
        /// true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Component c) c.DestroyComponent();
            else { obj.OnDestroyObject(); obj.mDestroyed = true; }
        }

        internal virtual void OnDestroyObject() { }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go = go.transform.root.gameObject;
            go.mScene = SceneManagement.Scene.DontDestroyScene;
        }

        // ---- finding ----
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object { return (T)FindObjectOfType(typeof(T), includeInactive); }
        public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }
        public static Object FindObjectOfType(Type type, bool includeInactive) { return FindObjectsOfType(type, includeInactive).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return FindObjectsOfType(type, false); }
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (var go in GameObject.sLive.ToList())
            {
                if (go.mDestroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.mComponents)
                    if (type.IsInstanceOfType(c) && !c.mDestroyed) found.Add(c);
            }
            foreach (var o in sLooseObjects)
                if (!o.mDestroyed && type.IsInstanceOfType(o)) found.Add(o);
            return found.ToArray();
        }
        /// <summary>
        /// Here this searches only live scene objects and ScriptableObjects made at run time,
        /// inactive ones included. Unity's FindObjectsOfTypeAll also returns loaded assets and
        /// hidden objects.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfType<T>(true); }

        /// <summary>Live objects that are no GameObject or component (ScriptableObjects made at run time).</summary>
        internal static readonly List<Object> sLooseObjects = new List<Object>();
    }

    /// <summary>
    /// This derives straight from Exception. Unity's UnityException derives from SystemException,
    /// so a catch of SystemException misses it here.
    /// </summary>
    [Serializable]
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// This derives from Exception. Unity's MissingReferenceException derives from SystemException.
    /// </summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }

    /// <summary>
    /// This derives from Exception. Unity's MissingComponentException derives from SystemException.
    /// </summary>
    public class MissingComponentException : Exception
    {
        public MissingComponentException() { }
        public MissingComponentException(string message) : base(message) { }
    }
}
