/*
 * Callback reaction that sets the integer parameter named in the inspector to a fixed value on the
 * given Animator.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls.CallbackReactions
{
    public class SetIntParameterCallbackReaction : ACallbackReactionStateBehaviour
    {
        [UsedImplicitly] public string ParameterName;
        [UsedImplicitly] public int ParameterValue;

        public override void Execute(Animator animator)
        {
            // Both fields are serialized, so their values come from the inspector.
            animator.SetInteger(ParameterName, ParameterValue);
        }
    }
}
