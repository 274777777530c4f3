/*
 * Wraps a Unity GameObject so callers can move, scale, rename, activate, reparent and relayer it.
 * Its transforms and components are reached through the wrapper. It is disposable and can be
 * compared for equality with other wrappers.
 */
using RENSAREN.Core.Compatibility.Math;
using JetBrains.Annotations;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Wrapper
{
    public interface IGameObjectWrapper : IDisposable, IEquatable<IGameObjectWrapper>
    {
        /// <summary>
        /// AlreadyDestroyed and HoldsValidGameObject let callers check the wrapped object before
        /// using it.
        /// </summary>
        bool AlreadyDestroyed { get; }
        GameObject GameObject { get; }
        Animator Animator { get; }

        Vector3 LocalScale { get; set; }
        Vector3 LocalPosition { get; set; }
        Quaternion LocalRotation { get; set; }
        string Name { get; set; }
        /// <summary>
        /// WorldPosition uses Vector3D, while the local transform values use Unity types.
        /// </summary>
        Vector3D WorldPosition { get; set; }

        void SetMeshRenderer(string meshRenderer, bool enabled);

        void AttachChild(IGameObjectWrapper gameObject);

        void UnifyControllers(IGameObjectWrapper source);

        void SetActive(bool active);

        void Find(string gameObjectName);

        Transform GetTransform();

        Transform GetNamedTransform(string transformName);

        void DontDestroyOnLoad();

        bool HoldsValidGameObject();

        /// <summary>
        /// SetLayerRecursive accepts either a layer name or a Layer value.
        /// </summary>
        void SetLayerRecursive(string layer);

        void SetLayerRecursive(Layer layer);

        void SetLocalPosition(Vector3 position);

        void AttachToParent(Transform transform);

        void UnAnchor();

        /// <summary>
        /// T must derive from Component and also have a public parameterless constructor.
        /// </summary>
        T[] GetComponentsInChildren<T>(bool enabled) where T : Component, new();

        T GetComponent<T>() where T : Component;

        /// <summary>
        /// AddComponent is marked NotNull, so its result needs no null check.
        /// </summary>
        [NotNull]
        T AddComponent<T>() where T : Component;
    }
}
