/*
 * Moves Target to a stored local position when this component is enabled or disabled, depending on
 * StateChange. Two context-menu commands copy Target's current local position into LocalPosition
 * and apply it back, so the value can be captured in the editor. A null Target makes every method
 * do nothing.
 */
using UnityEngine;
namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SetTransformPositonOnStateChange : MonoBehaviour
    {
        public enum StateChanges
        {
            OnEnable,
            OnDisable
        }
        public StateChanges StateChange;
        public Transform Target;
        /// <summary>
        /// The position is local to Target's parent, so the same value lands elsewhere if Target is
        /// reparented.
        /// </summary>
        public Vector3 LocalPosition;


        private void OnEnable()
        {
            if (StateChange == StateChanges.OnEnable && Target != null)
            {
                Target.localPosition = LocalPosition;
            }
        }

        private void OnDisable()
        {
            if (StateChange == StateChanges.OnDisable && Target != null)
            {
                Target.localPosition = LocalPosition;
            }
        }

        [ContextMenu("Get Local Position")]
        public void GetLocalPosition()
        {
            if (Target != null)
            {
                LocalPosition = Target.localPosition;
            }
        }

        [ContextMenu("Set Local Position")]
        public void SetLocalPosition()
        {
            if (Target != null)
            {
                Target.localPosition = LocalPosition;
            }
        }
    }
}
