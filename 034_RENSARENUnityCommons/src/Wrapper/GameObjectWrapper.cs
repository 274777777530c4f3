/*
 * Wraps a Unity GameObject behind IGameObjectWrapper and forwards transform, component, layer,
 * name and activation calls to it. The constructor indexes every skinned mesh renderer in the
 * hierarchy, inactive ones included, by its GameObject's name, so SetMeshRenderer can toggle them
 * by name. Find can swap the wrapped object later. Dispose destroys the object at once and sets
 * AlreadyDestroyed. Equality and the hash code follow the wrapped GameObject.
 */
namespace RENSAREN.UnityCommons.Wrapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Unity;
    using Dalvevio.Unity.Implementations.Utilities;
    using global::RENSAREN.Core.Compatibility.Coverage;
    using global::RENSAREN.UnityCommons.Utilities;
    using UnityEngine;
    using GameObject = UnityEngine.GameObject;
    using Logger = global::RENSAREN.Core.Compatibility.Logging.Logger;
    using Vector3D = global::RENSAREN.Core.Compatibility.Math.Vector3D;

    [IgnoreForCoverage]
    public class GameObjectWrapper : IGameObjectWrapper, IDisposable, IEquatable<IGameObjectWrapper>
    {
        private readonly Dictionary<string, SkinnedMeshRenderer> mRenderers;

        /// <summary>
        /// Sets neither GameObject nor mRenderers.
        /// </summary>
        public GameObjectWrapper()
        {
        }

        public GameObjectWrapper(GameObject gameObject)
        {
            GameObject = gameObject;
            try
            {
                // ToDictionary throws when two renderer GameObjects share a name. The catch then
                // logs the error and leaves an empty map, so no renderer can be toggled by name.
                mRenderers = GameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true)
                                       .ToDictionary(m => m.gameObject.name,
                                                     m => m,
                                                     new AotCompatibleComparer<string>());
            }
            catch(Exception e)
            {
                Logger.Default.Error(e.ToString());
                mRenderers = new Dictionary<string, SkinnedMeshRenderer>();
            }
        }

        #region Implementation of IGameObjectWrapper

        public bool AlreadyDestroyed { get; private set; }

        public GameObject GameObject { get; private set; }

        /// <summary>
        /// Looked up on every read, on the root object only; null when it has none.
        /// </summary>
        public Animator Animator { get { return GameObject.GetComponent<Animator>(); } }

        public Vector3 LocalScale { get { return GameObject.transform.localScale; } set { GameObject.transform.localScale = value; } }

        public Vector3 LocalPosition { get { return GameObject.transform.localPosition; } set { GameObject.transform.localPosition = value; } }

        public Quaternion LocalRotation { get { return GameObject.transform.localRotation; } set { GameObject.transform.localRotation = value; } }

        /// <summary>
        /// Converts between Unity's Vector3 and Vector3D, in world space.
        /// </summary>
        public Vector3D WorldPosition { get { return GameObject.transform.position.ToVector3D(); } set { GameObject.transform.position = value.ToVector3(); } }

        /// <summary>
        /// Gives every Animator in this hierarchy, inactive ones included, the source's controller
        /// and avatar. The source's own Animator is skipped when it sits in this hierarchy.
        /// </summary>
        public void UnifyControllers(IGameObjectWrapper source)
        {
            var sourceAnimator = source.Animator;
            var other = GameObject
                .GetComponentsInChildren<Animator>(true)
                .Where(animator => animator != sourceAnimator);

            foreach (var animator in other)
            {
                animator.runtimeAnimatorController = sourceAnimator.runtimeAnimatorController;
                animator.avatar = sourceAnimator.avatar;
            }
        }

        public void AttachChild(IGameObjectWrapper gameObject)
        {
            // Setting transform.parent keeps the child's world pose, unlike AttachToParent, which
            // keeps its local values.
            gameObject.GameObject.transform.parent = GameObject.transform;
        }

        public string Name
        {
            get
            {
                // Unity's == treats a destroyed object as null, so this reads an empty string
                // after Dispose; the setter has no such check.
                return GameObject != null ? GameObject.name : string.Empty;
            }

            set
            {
                GameObject.name = value;
            }
        }

        public void SetActive(bool active)
        {
            if (GameObject != null)
            {
                GameObject.SetActive(active);
            }
        }

        public void Find(string gameObjectName)
        {
            // GameObject.Find only finds active objects. With no match, the current object is
            // kept; on a match, mRenderers still describes the object given to the constructor.
            UnityEngine.GameObject instance = UnityEngine.GameObject.Find(gameObjectName);
            if (instance == null)
            {
                Logger.Default.Warning("GameObjectWrapper.Find(): could not find game object with name {0}", gameObjectName);
                return;
            }

            GameObject = instance;
        }

        public Transform GetTransform()
        {
            return GameObject.transform;
        }

        public Transform GetNamedTransform(string transformName)
        {
            return GameObject.GetNamedTransform(transformName);
        }

        public void DontDestroyOnLoad()
        {
            UnityEngine.Object.DontDestroyOnLoad(GameObject);
        }

        public bool HoldsValidGameObject()
        {
            return GameObject != null;
        }

        public void SetLocalPosition(Vector3 position)
        {
            GameObject.transform.localPosition = position;
        }

        public void UnAnchor()
        {
            // Moves the object to the scene root and keeps its world pose.
            GameObject.transform.parent = null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component, new()
        {
            return GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SetLayerRecursive(string layer)
        {
            // NameToLayer returns -1 for an unknown name, and that value is passed on as it is.
            GameObject.SetLayerRecursive(LayerMask.NameToLayer(layer));
        }

        public void SetLayerRecursive(Visualization.Utilities.Layer layer)
        {
            GameObject.SetLayerRecursive(layer.FirstLayerIndex);
        }

        public T GetComponent<T>() where T : Component
        {
            return GameObject.GetComponent<T>();
        }

        public T AddComponent<T>() where T : Component
        {
            return GameObject.AddComponent<T>();
        }

        public void AttachToParent(Transform transform)
        {
            GameObject.AttachToParent(transform);
        }

        public void SetMeshRenderer(string meshRenderer, bool enabled)
        {
            // Unknown names are ignored. This toggles the renderer's GameObject, not the renderer
            // component, so that object's children switch too.
            if (mRenderers.ContainsKey(meshRenderer))
            {
                mRenderers[meshRenderer].gameObject.SetActive(enabled);
            }
        }

        public void Dispose()
        {
            // The flag is set first; DestroyImmediate then removes the object at once, not at the
            // end of the frame.
            AlreadyDestroyed = true;
            UnityEngine.Object.DestroyImmediate(GameObject);
        }

        #endregion

        public bool Equals(IGameObjectWrapper other)
        {
            // The same wrapper is always equal. Otherwise two wrappers are equal when Unity's ==
            // matches their GameObjects, so wrappers of two destroyed objects also compare equal.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return GameObject == other.GameObject;
        }

        public override int GetHashCode()
        {
            // Taken from the wrapped object, so the hash changes if Find swaps in another
            // GameObject.
            return GameObject.GetHashCode();
        }
    }
}
