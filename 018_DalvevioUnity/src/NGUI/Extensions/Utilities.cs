using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.Extensions
{
    /// <summary>
    /// Anchors for panels that point at a place in the scene.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// An anchor that follows the given world position as the main camera sees it. The position
        /// is held by a scene object of its own, made on the first call and moved on later ones;
        /// the caller keeps it and destroys it together with its panel.
        /// </summary>
        public static IAnchorWrapper Create3dPositionAnchor(this Vector3D position, ref GameObject positionObject, ILogicRoot logicRoot)
        {
            if (positionObject == null)
            {
                positionObject = new GameObject("3dPositionAnchor");
            }
            positionObject.transform.position = position.ToVector3();
            return logicRoot.CreateGameObjectAnchor(positionObject, Camera.main, Vector3.zero, 0f);
        }
    }
}
