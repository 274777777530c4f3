/*
 * Logs the current value of one animator parameter as "Name: value" at the callback chosen in the
 * base class. ParameterType selects which getter reads it, so it must match the parameter's real
 * type. A trigger has no readable value, so a fixed message is logged instead.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls {
    public class AnimatorParameterLogger : AnApplyOnStateBehaviour {
        public string                        ParameterName;
        public AnimatorControllerParameterType ParameterType = AnimatorControllerParameterType.Float;

        protected override void ApplyChange(Animator animator)
        {
            // Any type not matched below leaves this empty, so the log reads "Name: ".
            var value = string.Empty;

            switch(ParameterType)
            {
                case AnimatorControllerParameterType.Float:
                    value = $"{animator.GetFloat(ParameterName)}";
                    break;

                case AnimatorControllerParameterType.Int:
                    value = $"{animator.GetInteger(ParameterName)}";
                    break;

                case AnimatorControllerParameterType.Bool:
                    value = $"{animator.GetBool(ParameterName)}";
                    break;

                case AnimatorControllerParameterType.Trigger:
                    value = "Trigger parameters don't have a value!";
                    break;
            }

            Debug.Log($"{ParameterName}: {value}");
        }
    }
}
