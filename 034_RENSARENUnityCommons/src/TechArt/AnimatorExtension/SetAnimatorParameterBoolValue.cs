/*
 * Sets the animator bool named ParameterName to ParameterValue each time Execute runs; both values
 * come from public serialized fields.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public class SetAnimatorParameterBoolValue : ASetAnimatorParameterValueBehaviour
    {
        [UsedImplicitly]
        public string ParameterName;

        [UsedImplicitly]
        public bool ParameterValue;

        public override void Execute(Animator animator)
        {
            animator.SetBool(ParameterName, ParameterValue);
        }
    }
}
