/*
 * Updates damage, healing and aether on every target through StatusValueUtilities unless the
 * activity runs in a test scene, then finishes.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class UpdateStatusValuesEffect : MonoBehaviour, IVisualEffect
    {
        public bool Damage = true;
        public bool Heal = true;
        public bool AetherGain = true;
        public bool AetherLoss = true;
        public bool PrematureTimelineFinishing = true;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters env = EffectHelper.ToParameters(programmingEnvironment);

            if (!env.InTestScene)
            {
                foreach (var target in env.Targets)
                {
                    StatusValueUtilities.UpdateValues(env, target, Damage, Heal, AetherGain, AetherLoss, "Suicide");
                }
            }

            // EffectFinished is called before the early-finish callback; the callback runs even in
            // a test scene whenever Damage or Heal is on, and with both off it is never made.
            FinishEffect(owningTimeline);
            if(PrematureTimelineFinishing && (Damage || Heal))
                env.InvokePrematureFinishCallback();
        }

        private void FinishEffect(ITimeline owningTimeline)
        {
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
