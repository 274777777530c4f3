/*
 * Plays alternating hit and multihit animator states on every filtered target, HitInterval seconds
 * apart, with one coroutine per target. mRunning counts the coroutines still running. The effect
 * is reported finished when that count drops back to zero, or right away when no target was
 * chosen.
 */
using System.Collections;
using UnityEngine;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Content.Effects
{
    public class MultipleHitEffect : MonoBehaviour, IVisualEffect
    {
        public FilteredAgent TargetAgent;
        public int Hits = 2;
        public float HitInterval = 0.2f;

        private ITimeline mOwningTimeline;
        private int mRunning;
        private readonly int HIT = Animator.StringToHash("hit");
        private readonly int MULTIHIT = Animator.StringToHash("multihit");
        
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters entity = EffectHelper.ToParameters(programmingEnvironment);
            var target = TargetAgent.FilterTarget(entity);
            mRunning = 0;
            target.Apply(StartMultiHit);
            mOwningTimeline = owningTimeline;
            // No target started a coroutine, so nothing will finish later.
            if (mRunning == 0)
                mOwningTimeline.EffectFinished(this);
        }

        private void StartMultiHit(ITimelineEntity target)
        {
            var anim = target.GameObject.GetComponentsInChildren<Animator>(true).FirstOrDefaultAotCompatible();
            // Each loop pass uses two of the counter, one per state. Hits 2 gives 4 and two
            // passes: hit, wait, multihit, hit, wait, multihit, which takes about 0.4 seconds at
            // the default interval.
            int doubleHits = Hits*2;
            mRunning++;
            StartCoroutine(DoubleHit(anim, doubleHits));
        }

        private IEnumerator DoubleHit(Animator anim, int hits)
        {
            while (hits > 0)
            {
                anim.Play(HIT);
                hits--;
                yield return new WaitForSeconds(HitInterval);
                anim.Play(MULTIHIT);
                hits--;
            }
            // Each target runs its own coroutine; EffectFinished is sent once, when the last one ends.
            mRunning--;
            if (mRunning == 0)
                mOwningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
         
        }

    }
}
