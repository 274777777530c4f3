/*
 * Sets the animator float named ParameterName to ParameterValue each time Execute runs; both
 * values come from public serialized fields.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public class SetAnimatorParameterFloatValue : ASetAnimatorParameterValueBehaviour
    {
        [UsedImplicitly]
        public string ParameterName;

        [UsedImplicitly]
        public float ParameterValue;

        public override void Execute(Animator animator)
        {
            animator.SetFloat(ParameterName, ParameterValue);
        }
    }
}
