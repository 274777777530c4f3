/*
 * On ApplyChange, queues LookAtBehaviour on the first LookIkManager found on the animator's object
 * or its children. When the manager reports that the behaviour has finished, each configured
 * reaction is executed with the same animator.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.UnityCommons.CharacterControls.CallbackReactions;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions.LookBehaviours;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterControls
{
    public class QueueLookAtBehaviour : AnApplyOnStateBehaviour
    {
        [UsedImplicitly]
        public LookIkBehaviour LookAtBehaviour;
        
        [UsedImplicitly]
        public StateMachineBehaviour[] Reactions;

        protected override void ApplyChange(Animator animator)
        {
            var lookIkManager = animator.GetComponentInChildren<TechArt.FinalIKExtensions.LookIkManager>();

            // Without a manager nothing is queued, and the reactions never run.
            if (lookIkManager != null)
            {
                lookIkManager.Queue(LookAtBehaviour, () => OnFinished(animator));
            }
        }

        private void OnFinished(Animator animator)
        {
            foreach (var behaviour in Reactions)
            {
                // Every non-null element must be an ACallbackReactionStateBehaviour; any other
                // type makes this cast throw.
                if (behaviour != null)
                    ((ACallbackReactionStateBehaviour)behaviour).Execute(animator);
            }    
        }
    }
}
