/*
 * Wraps an engine game object and maps its active flag, name and world position onto IGameObject,
 * keeping no state beyond the reference. EngineObject hands back the wrapped object for engine
 * calls this wrapper does not cover. GetComponentInfo looks up a ComponentInfo component on that
 * object.
 */
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// Adapts an engine game object to IGameObject; the world position is the transform's.
    /// </summary>
    public sealed class GameObject : IGameObject
    {
        private readonly UnityEngine.GameObject mGameObject;

        public GameObject(UnityEngine.GameObject gameObject)
        {
            mGameObject = gameObject;
        }

        public UnityEngine.GameObject EngineObject
        {
            get { return mGameObject; }
        }

        public bool IsActive
        {
            // activeSelf is the object's own flag, so it stays true while an inactive parent hides
            // the object.
            get { return mGameObject.activeSelf; }
            set { mGameObject.SetActive(value); }
        }

        public string Name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public Vector3D WorldPosition
        {
            get
            {
                var position = mGameObject.transform.position;
                return new Vector3D(position.x, position.y, position.z);
            }
            // Writes a world-space position, so the engine recomputes the local position relative
            // to any parent.
            set { mGameObject.transform.position = new UnityEngine.Vector3(value.X, value.Y, value.Z); }
        }

        /// <summary>
        /// Null when the object carries no ComponentInfo.
        /// </summary>
        public IComponentInfo GetComponentInfo()
        {
            return mGameObject.GetComponent<ComponentInfo>();
        }
    }
}
