/*
 * Spawns a blood-splatter particle prefab on an anchor of the effect's controller, pointed toward
 * the other party, and reports completion once the particles have died out. When the parameters'
 * context holds a hit-area component, that component chooses the anchor. Update polls the spawned
 * instance, and FinishEffect's Finished guard limits the report to one per run.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    internal class EmitBloodSplatterParticleEffect : AVisualEffect
    {
        [UsedImplicitly] public string Anchor = string.Empty;
        [UsedImplicitly] public ParticleSystem BloodSplatterPrefab;
        private ParticleSystem mBloodSplatter;
        private bool mStarted;
        [UsedImplicitly] public bool PlaceInWorld;

        protected override void Execute()
        {
            // This picks the party opposite TargetObjectController, so followUp points from the
            // controller toward the other entity.
            var effectTargetObj = (EffectTarget == EffectTarget.Target ? VisualEffectParameters.Target : VisualEffectParameters.Source).GameObject;
            Vector3 followUp = effectTargetObj.transform.position - TargetObjectController.GameObject.transform.position;

            TargetHitAreaComponent targetHitArea = VisualEffectParameters.Context.Get<TargetHitAreaComponent>();
            if (targetHitArea != null)
            {
                // Overwrites the serialized Anchor field, so the hit-area anchor also stays in
                // effect for later runs that have no hit area.
                Anchor = targetHitArea.AnchorName;
            }

            mBloodSplatter = Instantiate(BloodSplatterPrefab);
            if (mBloodSplatter == null)
            {
                FinishEffect();
                return;
            }

            mBloodSplatter.transform.forward = followUp;
            // The splatter is parented to the anchor unless PlaceInWorld is set; in both cases the
            // next line moves it to the anchor's world position.
            mBloodSplatter.transform.parent = PlaceInWorld ? null : TargetObjectController.Anchors.Get(Anchor);
            mBloodSplatter.transform.position = TargetObjectController.Anchors.Get(Anchor).position;

            mStarted = true;
        }

        [UsedImplicitly]
        private void Update()
        {
            if(!mStarted)
                return;

            if (mBloodSplatter == null)
            {
                FinishEffect();
                return;
            }
            
            // After Destroy, the instance compares equal to null on later frames while mStarted
            // stays true. Those frames reach FinishEffect again, which returns at once because
            // Finished is set.
            if (!mBloodSplatter.IsAlive() && !mBloodSplatter.isPlaying)
            {
                Destroy(mBloodSplatter.gameObject);
                FinishEffect();
            }
        }

        public override void ResetAndDeactivate()
        {
            base.ResetAndDeactivate();
            // Clears mStarted so Update stops polling until the next Execute.
            mStarted = false;
        }
    }
}
