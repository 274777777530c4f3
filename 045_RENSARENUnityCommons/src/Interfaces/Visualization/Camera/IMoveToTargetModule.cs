/*
 * Moves the camera toward given bounds over a duration with an easing function, taking an observer
 * that offers OnTargetPositionReached.
 */
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation.Easing;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Visualization.Camera
{
    public interface IMoveToTargetModule
    {
        void MoveTo(ICameraModuleObserver moduleObserver, 
            Bounds bounds,
            IEasingFunction easingFunction, 
            float duration);
    }
}
