/*
 * Plain data holder for a camera state: the followed entity controller, position, rotation and
 * zoom.
 */
namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
    using RENSAREN.UnityCommons.Animation;
    using UnityEngine;

    public class UnityCameraSnapshot
    {
        public IUnityEntityController FollowTarget;

        public Vector3 Position;

        public Vector3 Rotation;

        public float Zoom;
    }
}
