/*
 * Queues the inspector's look behaviour on a LookIkManager found on the target object or its
 * children, then finishes at once; with no manager, nothing is queued.
 */
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions;
using RENSAREN.UnityCommons.TechArt.FinalIKExtensions.LookBehaviours;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class QueueLookAtBehaviourEffect : AVisualEffect
    {
        public LookIkBehaviour LookAtBehaviour;

        protected override void Execute()
        {
            var ikManager = TargetObjectController.GameObject.GetComponentInChildren<LookIkManager>();

            if (ikManager != null)
            {
                ikManager.Queue(LookAtBehaviour, null);
            }

            FinishEffect();
        }
    }
}
