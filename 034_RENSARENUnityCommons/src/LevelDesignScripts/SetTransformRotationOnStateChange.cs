/*
 * Sets Target's local Euler angles to LocalRotation on enable or disable, chosen by StateChange,
 * with context-menu commands to capture and apply the value in the editor. A null Target makes
 * every method do nothing.
 */
using UnityEngine;
namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SetTransformRotationOnStateChange : MonoBehaviour
    {
        public enum StateChanges
        {
            OnEnable,
            OnDisable
        }
        /// <summary>
        /// Its values come from SetTransformPositonOnStateChange.StateChanges, which the checks
        /// below compare against.
        /// </summary>
        public SetTransformPositonOnStateChange.StateChanges StateChange;
        public Transform Target;
        public Vector3 LocalRotation;

        private void OnEnable()
        {
            if (StateChange == SetTransformPositonOnStateChange.StateChanges.OnEnable && Target != null)
            {
                Target.localEulerAngles = LocalRotation;
            }
        }

        private void OnDisable()
        {
            if (StateChange == SetTransformPositonOnStateChange.StateChanges.OnDisable && Target != null)
            {
                Target.localEulerAngles = LocalRotation;
            }
        }

        /// <summary>
        /// localEulerAngles reads back in the 0–360 range, so an axis entered as -90 is captured as
        /// 270; both describe the same rotation.
        /// </summary>
        [ContextMenu("Get Local Rotation")]
        public void GetLocalRotation()
        {
            if (Target != null)
            {
                LocalRotation = Target.localEulerAngles;
            }
        }

        [ContextMenu("Set Local Rotation")]
        public void SetLocalRotation()
        {
            if (Target != null)
            {
                Target.localEulerAngles = LocalRotation;
            }
        }
    }
}
