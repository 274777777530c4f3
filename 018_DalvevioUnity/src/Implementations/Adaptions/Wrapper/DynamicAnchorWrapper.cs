/*
 * Wraps an anchor game object and places it at the sum of two 2D offsets. Changing AbsoluteOffset
 * moves the object at once through ReAlign, and Dispose destroys the object only if the wrapper
 * was told it owns it.
 */
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.Wrapper
{
    public class DynamicAnchorWrapper : IAnchorWrapper
    {
        public GameObject GameObject { get; private set; }
        private readonly bool mDestroyGameObject;

        public DynamicAnchorWrapper(GameObject gameObject) : this(gameObject, false)
        {
        }

        /// <summary>
        /// destroyGameObject decides ownership: when false, Dispose leaves the game object alive
        /// for its creator.
        /// </summary>
        public DynamicAnchorWrapper(GameObject gameObject, bool destroyGameObject)
        {
            mDestroyGameObject = destroyGameObject;
            GameObject = gameObject;
        }

        public Vector2 RelativeOffset
        {
            get { return mRelativeOffset; }
        }

        private Vector2 mRelativeOffset;

        public UIWidget Widget { get; set; }

        public void ReAlign()
        {
            // The Vector2 sum converts to a Vector3 with z set to 0, so this also resets the local
            // depth.
            GameObject.transform.localPosition = RelativeOffset + AbsoluteOffset;
        }

        public Vector2 AbsoluteOffset
        {
            get { return mAbsoluteOffset; }
            set
            {
                mAbsoluteOffset = value;
                // The setter realigns at once, so GameObject must be non-null whenever
                // AbsoluteOffset is assigned.
                ReAlign();
            }
        }

        private Vector2 mAbsoluteOffset;

        public bool IsEmpty()
        {
            // A destroyed or missing object counts as empty, as does one with no children.
            return GameObject == null || GameObject.transform.childCount == 0;
        }

        public void Dispose()
        {
            if (mDestroyGameObject)
            {
                Object.DestroyImmediate(GameObject);
            }
        }
    }
}
