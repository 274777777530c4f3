/*
 * Base for animator state behaviours that a caller runs on demand through Execute, passing the
 * Animator to act on.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls.CallbackReactions
{
    public abstract class ACallbackReactionStateBehaviour : StateMachineBehaviour
    {
        public abstract void Execute(Animator animator);
    }
}
