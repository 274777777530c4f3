/*
 * Fires the animator trigger named ParameterName when Execute runs; the trigger stays set until a
 * transition consumes it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public class SetAnimatorParameterTrigger : ASetAnimatorParameterValueBehaviour
    {
        [UsedImplicitly]
        public string ParameterName;

        public override void Execute(Animator animator)
        {
            animator.SetTrigger(ParameterName);
        }
    }
}
