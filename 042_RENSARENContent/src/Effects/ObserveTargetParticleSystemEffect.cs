/*
 * Ends a timeline effect when a particle system on the source or main target stops. Execute picks
 * the agent by Agent, takes a ParticleSystem under it (inactive children included) and arms the
 * check. LateUpdate then watches that system. The effect finishes at once when no agent or no
 * particle system is found.
 */
using UnityEngine;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using Log = RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Observes a target's ParticleSystem and ends the effect when the ParticleSystem isn't alive anymore
    /// </summary>
    public class ObserveTargetParticleSystemEffect : MonoBehaviour, IVisualEffect
    {
        public enum AgentFilter
        {
            Source,
            Target
        }

        public string TargetAnchor;
        public AgentFilter Agent;

        private bool mWasAlive;
        private bool mCheck;
        private ITimeline mOwningTimeline;
        private ParticleSystem mParticleSystem;

        private void LateUpdate()
        {
            if (!mCheck)
                return;

            // mWasAlive latches true on the first frame the system is seen playing and stays true
            // until ResetAndDeactivate.
            if (mWasAlive == false)
            {
                if (mParticleSystem != null && mParticleSystem.isPlaying)
                {
                    mWasAlive = true;
                }
            }

            // A system that is not playing on the first checked frame ends the effect then, so it
            // must already be playing by the first LateUpdate after Execute. After that, the
            // effect ends once IsAlive reports no live particles or the system has been destroyed.
            if (mWasAlive == false || mParticleSystem == null || mParticleSystem.IsAlive() == false)
            {
                mOwningTimeline.EffectFinished(this);
            }
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            ITimelineEntity agent = null;
            VisualActivityParameters entity = EffectHelper.ToParameters(programmingEnvironment);

            string sourceName = entity.Source != null ? entity.Source.GameObject != null ? entity.Source.GameObject.name : "null" : "null";
            string targetName = entity.MainTarget != null ? entity.MainTarget.GameObject != null ? entity.MainTarget.GameObject.name : "null" : "null";

            switch (this.Agent)
            {
                case AgentFilter.Source:
                    agent = entity.Source;
                    break;

                case AgentFilter.Target:
                    agent = entity.MainTarget;
                    break;
            }

            if (agent == null)
            {
                Log.Logger.Warning("ObserveTargetParticleSystemEffect: couldn't find target agent");
                mOwningTimeline.EffectFinished(this);
                return;
            }

            mParticleSystem = agent.GameObject.GetComponentsInChildren<ParticleSystem>(true).FirstOrDefaultAotCompatible();
            mCheck = true;

            if (mParticleSystem == null)
            {
                Log.Logger.Warning("ObserveTargetParticleSystemEffect: couldn't find ParticleSystem on target={0}", agent.GameObject.name);
                mOwningTimeline.EffectFinished(this);
                return;
            }
        }

        /// <summary>
        /// mCheck stays true after the effect finishes. Only this method clears it and the latch.
        /// </summary>
        public void ResetAndDeactivate()
        {
            mCheck = false;
            mWasAlive = false;
        }
    }
}
