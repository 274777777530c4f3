/*
 * Base for animator state behaviours that run one action, ApplyChange, at a single chosen
 * callback. Each of the four Unity overrides returns at once unless ApplyOn names it, so only one
 * callback ever acts. After acting, it logs LogOnExecute prefixed with the concrete type's name,
 * but only if the text is non-empty.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public abstract class AnApplyOnStateBehaviour : StateMachineBehaviour
    {
        /// <summary>
        /// Picks which of the four callbacks runs ApplyChange; the other three ignore the event.
        /// </summary>
        public StateBehaviourApplyOnFunction ApplyOn;
        /// <summary>
        /// Example: "reset" on ChangeOrientationBehaviour logs "ChangeOrientationBehaviour: reset"
        /// each time the change runs; empty or null logs nothing.
        /// </summary>
        public string                        LogOnExecute;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(ApplyOn != StateBehaviourApplyOnFunction.Enter)
            {
                return;
            }
            ApplyChange(animator);

            if(!string.IsNullOrEmpty(LogOnExecute))
            {
                Debug.Log($"{GetType().Name}: {LogOnExecute}");
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if(ApplyOn != StateBehaviourApplyOnFunction.Exit)
            {
                return;
            }
            ApplyChange(animator);

            if(!string.IsNullOrEmpty(LogOnExecute))
            {
                Debug.Log($"{GetType().Name}: {LogOnExecute}");
            }
        }

        public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
            if(ApplyOn != StateBehaviourApplyOnFunction.StateMachineEnter)
            {
                return;
            }
            ApplyChange(animator);

            if(!string.IsNullOrEmpty(LogOnExecute))
            {
                Debug.Log($"{GetType().Name}: {LogOnExecute}");
            }
        }

        public override void OnStateMachineExit(Animator animator, int stateMachinePathHash)
        {
            if(ApplyOn != StateBehaviourApplyOnFunction.StateMachineExit)
            {
                return;
            }
            ApplyChange(animator);

            if(!string.IsNullOrEmpty(LogOnExecute))
            {
                Debug.Log($"{GetType().Name}: {LogOnExecute}");
            }
        }

        /// <summary>
        /// Subclasses implement this; it receives the animator that fired the callback, so it acts
        /// on that animator or its GameObject.
        /// </summary>
        protected abstract void ApplyChange(Animator animator);
    }
}
