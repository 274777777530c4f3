// Stand-in for the Unity engine (UnityEngine.GameObject): a named object holding components and a
// Transform, with active state, tag, layer, finding by name/tag, and the lifecycle calls that
// activation and destruction cause on its behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Imitates UnityEngine.GameObject: each object keeps its components in a list with its
    /// Transform first, tracks its own active flag and tag, and joins a static live list that the
    /// Find methods search. Live objects report added components, activation changes and
    /// destruction to PlayerLoop, while asset objects stay outside it.
    /// </summary>
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        /// <summary>Every GameObject that lives in a scene (not asset placeholders).</summary>
        internal static readonly List<GameObject> sLive = new List<GameObject>();

        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mLive;          // false for assets (prefab placeholders): no lifecycle
        internal bool mBlank;         // a blank placeholder for missing art, its copies and parts: a part looked up by path is made blank
        internal Scene mScene;
        private string mTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components) : this(name, true, components) { }

        internal GameObject(string name, bool live, Type[] components)
        {
            this.name = name;
            bool rect = components != null && components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            mTransform = rect ? new RectTransform() : new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (live) MakeLive();
            if (components != null)
                foreach (var t in components)
                    if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored, unlike Unity, which only accepts layers 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Scene scene { get { return mTransform.root.gameObject.mScene; } }
        /// <summary>
        /// Any tag string is accepted and null becomes Untagged, unlike Unity, which throws when a
        /// tag is set that is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return mTag; } set { mTag = value ?? "Untagged"; } }
        public bool CompareTag(string t) { return mTag == t; }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf || mDestroyed) return false;
                var p = mTransform.mParent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        // the old shortcut properties
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            var before = PlayerLoop.ActiveStates(this);
            mActiveSelf = value;
            PlayerLoop.ApplyActivation(before);
        }
        [Obsolete] public void SetActiveRecursively(bool state)
        {
            foreach (var t in mTransform.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(state);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // As in the engine, a RectTransform added to an object takes the place of its Transform.
                if (type == typeof(RectTransform) && !(mTransform is RectTransform)) BecomeRect();
                return type.IsInstanceOfType(mTransform) ? mTransform : null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && GetComponent(rt) == null && !rt.IsAbstract) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            if (mLive) PlayerLoop.ComponentAdded(c);
            return c;
        }

        /// <summary>Puts a RectTransform with the same place in the hierarchy and the same local
        /// position, rotation and scale in the place of the Transform, which is destroyed.</summary>
        private void BecomeRect()
        {
            var old = mTransform;
            var rect = new RectTransform { mGameObject = this, mParent = old.mParent, mLocalPosition = old.mLocalPosition, mLocalRotation = old.mLocalRotation, mLocalScale = old.mLocalScale };
            rect.mChildren.AddRange(old.mChildren);
            foreach (var child in rect.mChildren) child.mParent = rect;
            if (old.mParent != null) old.mParent.mChildren[old.mParent.mChildren.IndexOf(old)] = rect;
            mComponents[mComponents.IndexOf(old)] = rect;
            mTransform = rect;
            old.mDestroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in mComponents) if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in mComponents) if (!c.mDestroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null && !(component is Object o && IsNull(o)); }
        public bool TryGetComponent(Type type, out Component component) { component = GetComponent(type); return component != null; }
        public T[] GetComponents<T>() { return mComponents.Where(c => !c.mDestroyed && c is T).Cast<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public Component[] GetComponents(Type type) { return mComponents.Where(c => !c.mDestroyed && type.IsInstanceOfType(c)).ToArray(); }
        public void GetComponents(Type type, List<Component> results) { results.Clear(); results.AddRange(GetComponents(type)); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var child in mTransform.mChildren.ToList())
            {
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }
        private void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (var child in mTransform.mChildren.ToList()) child.gameObject.CollectInChildren(type, includeInactive, list);
        }
        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }
        public T GetComponentInParent<T>(bool includeInactive) { return (T)(object)GetComponentInParent(typeof(T), includeInactive); }
        public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = mTransform; t != null; t = t.mParent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            for (var t = mTransform; t != null; t = t.mParent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInParent<T>(includeInactive)); }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in mComponents.ToList())
                if (c is MonoBehaviour mb && !mb.mDestroyed) received |= MessageCalls.Invoke(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored and every object on the way up is sent
            // DontRequireReceiver, so no error is ever logged, unlike Unity, which logs one under
            // RequireReceiver when no receiver is found.
            for (var t = mTransform; t != null; t = t.mParent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            // Each object is sent the message with DontRequireReceiver, so RequireReceiver never
            // logs an error here, unlike Unity, which logs one when no object in the hierarchy
            // receives the message.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (var child in mTransform.mChildren.ToList()) child.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        // ---- finding ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                var path = name.TrimStart('/');
                var parts = path.Split(new[] { '/' }, 2);
                foreach (var go in sLive.ToList())
                    if (go.mTransform.mParent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        if (parts.Length == 1) return go;
                        var t = go.mTransform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return sLive.FirstOrDefault(g => !g.mDestroyed && g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return sLive.FirstOrDefault(g => !g.mDestroyed && g.mTag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return sLive.Where(g => !g.mDestroyed && g.mTag == tag && g.activeInHierarchy).ToArray(); }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = Mesh.Primitive(type);
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Plane:
                case PrimitiveType.Quad: go.AddComponent<MeshCollider>(); break;
                // A Cylinder falls into this default and gets a BoxCollider, unlike Unity, which
                // gives its cylinder primitive a CapsuleCollider.
                default: go.AddComponent<BoxCollider>(); break;
            }
            return go;
        }

        // ---- live/asset, cloning and destruction ----
        internal void MakeLive()
        {
            if (mLive) return;
            mLive = true;
            if (mScene.handle == 0) mScene = SceneManager.GetActiveScene();
            sLive.Add(this);
            foreach (var c in mComponents.ToList()) PlayerLoop.ComponentAdded(c);
            foreach (var child in mTransform.mChildren.ToList()) child.gameObject.MakeLive();
        }

        /// <summary>An object that lives outside the scene (a loaded prefab): no lifecycle runs on it.</summary>
        internal static GameObject CreateAsset(string name) { return new GameObject(name, false, new Type[0]) { mBlank = true }; }

        /// <summary>The part of that name under a blank placeholder, made blank when it is looked up (the
        /// art that would hold it is missing); it lives when its parent does.</summary>
        internal Transform CreateBlankPart(string name)
        {
            var part = new GameObject(name, false, new Type[0]) { mBlank = true };
            part.mTransform.mParent = mTransform;
            mTransform.mChildren.Add(part.mTransform);
            if (mLive) part.MakeLive();
            return part.mTransform;
        }

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var types = source.mTransform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var clone = new GameObject(source.name, false, types);
            map[source] = clone;
            map[source.mTransform] = clone.mTransform;
            clone.mActiveSelf = source.mActiveSelf;
            clone.mBlank = source.mBlank;
            clone.mTag = source.mTag;
            clone.layer = source.layer;
            clone.isStatic = source.isStatic;
            clone.hideFlags = source.hideFlags;
            foreach (var c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.mGameObject = clone;
                clone.mComponents.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.mTransform.mChildren)
            {
                var cg = CloneHierarchy(child.gameObject, map);
                cg.mTransform.mParent = clone.mTransform;
                clone.mTransform.mChildren.Add(cg.mTransform);
            }
            return clone;
        }

        internal void DestroyHierarchy()
        {
            if (mDestroyed) return;
            foreach (var child in mTransform.mChildren.ToList()) child.gameObject.DestroyHierarchy();
            bool wasActive = activeInHierarchy;
            foreach (var c in mComponents.ToList())
                if (c is Behaviour b && wasActive && b.mEnabled) PlayerLoop.CallDisable(b);
            foreach (var c in mComponents.ToList()) PlayerLoop.CallDestroy(c);
            foreach (var c in mComponents) c.mDestroyed = true;
            if (mTransform.mParent != null) mTransform.mParent.mChildren.Remove(mTransform);
            mDestroyed = true;
            sLive.Remove(this);
        }
    }
}
