/*
 * Shows the renderer on a named target anchor for TimeOut seconds. It then hides the renderer,
 * fires OnFinishedEvent on the timeline and reports the effect finished.
 */
using UnityEngine;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Content.Effects
{
    [UsedImplicitly]
    public class ShipBoltEffect: BaseEffect
    {
        public string AnchorName;
        public string OnFinishedEvent;
        public float TimeOut;
        
        private float mCurrentTime;
        private bool mInitialized;

        private Renderer AffectedRenderer
        {
            get
            {
                // The anchor is looked up on each access, so enabling and disabling both go
                // through TargetAnchors as it is at that moment.
                return TargetAnchors.FindAnchor(AnchorName).renderer;
            }
        }

        protected override void EffectExecute()
        {
            AffectedRenderer.enabled = true;
            mInitialized = true;
        }

        [UsedImplicitly]
        public void Update()
        {
            if (!mInitialized)
                return;
            
            mCurrentTime += Time.deltaTime;

            if (mCurrentTime < TimeOut)
                return;
            
            AffectedRenderer.enabled = false;
            mInitialized = false;
            
            OwningTimeline.FireEvent(OnFinishedEvent);
            OwningTimeline.EffectFinished(this);                
        }

        public override void ResetAndDeactivate()
        {
            base.ResetAndDeactivate();
            // The timer is cleared only here, so a later run counts from zero only after a reset.
            mCurrentTime = 0;
        }
    }
}
