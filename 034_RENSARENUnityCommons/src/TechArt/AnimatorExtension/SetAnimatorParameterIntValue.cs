/*
 * Sets the animator integer named ParameterName to ParameterValue each time Execute runs; both
 * values come from public serialized fields.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public class SetAnimatorParameterIntValue : ASetAnimatorParameterValueBehaviour
    {
        [UsedImplicitly]
        public string ParameterName;

        [UsedImplicitly]
        public int ParameterValue;

        public override void Execute(Animator animator)
        {
            animator.SetInteger(ParameterName, ParameterValue);
        }
    }
}
