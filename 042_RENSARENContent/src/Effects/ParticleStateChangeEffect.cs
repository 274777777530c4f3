/*
 * Sets a target's particle system to one state when executed and to resetState when reset. Skip,
 * the default reset state, leaves the system untouched.
 */
using UnityEngine;
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Content.Effects
{
    class ParticleStateChangeEffect : BaseEffect
    {

        public enum ParticleState { Skip, Play, Stop, Pause };
        public ParticleState state = ParticleState.Play;
        public ParticleState resetState = ParticleState.Skip;
        public Transform target;
        ParticleSystem particleSystem;

        protected override void EffectExecute() {

            // Looked up again on every Execute; if the target has no ParticleSystem, later state
            // changes do nothing.
            particleSystem = target.GetComponent<ParticleSystem>();
            ApplyParticleState(state);
        }

		public override void ResetAndDeactivate() {

            ChangeParticleState();
		}

        public void ChangeParticleState() {

            ApplyParticleState(resetState);
        }

        void ApplyParticleState(ParticleState newState) {


            if (particleSystem == null)
                return;

            // Skip has no case here, so it falls through with no call.
            switch (newState) {

            case ParticleState.Play:
                particleSystem.Play();
                break;
            case ParticleState.Stop:
                particleSystem.Stop();
                break;
            case ParticleState.Pause:
                particleSystem.Pause();
                break;
            }
        }
    }
}
