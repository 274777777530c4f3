/*
 * Sets the weight of the layer named LayerName to Value, looking up the layer index by name on
 * each call.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.AnimatorExtension
{
    public class SetAnimatorLayerWeight : ASetAnimatorParameterValueBehaviour
    {
        public string LayerName;
        public float Value;

        public override void Execute(Animator animator)
        {
            animator.SetLayerWeight(animator.GetLayerIndex(LayerName), Value);
        }
    }
}
