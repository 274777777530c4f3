/*
 * Updates the source's core entity with the activity's status changes; four flags choose which of
 * damage, healing, aether gain and aether loss are applied.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Utilities;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class UpdateShipValuesEffect : MonoBehaviour, IVisualEffect
    {
        public bool Damage = true;
        public bool Heal = true;
        public bool AetherGain = true;
        public bool AetherLoss = true;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters env = EffectHelper.ToParameters(programmingEnvironment);
            // Unlike the per-target effects, this one has no test-scene check and touches only
            // env.SourceCore.
            UnityCommons.Interfaces.Visualization.ITimelineEntity core = env.SourceCore;
            StatusValueUtilities.UpdateValues(env, core, Damage, Heal, AetherGain, AetherLoss);
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
