/*
 * Adds the float parameter named ParameterName as degrees to the object's local Y rotation in one
 * step when ApplyChange is called.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class InstantRotateAroundYBehaviour : AnApplyOnStateBehaviour
    {
        public string ParameterName = string.Empty;

        protected override void ApplyChange(Animator animator)
        {
            animator.transform.localEulerAngles +=
                new Vector3(0.0f, animator.GetFloat(ParameterName), 0.0f);
        }
    }
}
