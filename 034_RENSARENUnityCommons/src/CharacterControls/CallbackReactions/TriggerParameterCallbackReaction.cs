/*
 * Callback reaction that fires the animator trigger named in the inspector when Execute is called.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls.CallbackReactions
{
    public class TriggerParameterCallbackReaction : ACallbackReactionStateBehaviour
    {
        [UsedImplicitly] public string ParameterName;

        public override void Execute(Animator animator)
        {
            animator.SetTrigger(ParameterName);
        }
    }
}
