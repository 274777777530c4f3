/*
 * Shakes a camera for a set time by offsetting its local position each frame. EffectExecute picks
 * the camera and records its start position, then Update adds offset scaled by a looping shake
 * curve and a blend curve, restoring the start position at the end. With OverrideBActive set it
 * runs without the timeline and skips reporting completion.
 */
using UnityEngine;
using Dalvevio.Unity.Timelines;

namespace RENSAREN.Content.Effects
{	
	public class CameraShakeEffect : BaseEffect 
	{
        public Vector3 offset;

        public float speed = 1f;

        public AnimationCurve ShakeLoop;

        public AnimationCurve blendCurve;

        public float Duration;

        Vector3 startPosition;

        public Camera Cam;
        public Camera OverrideCam;
        public bool OverrideBActive = false;

        float timer = 0f;

        protected override void EffectExecute()
        {
            Cam = Camera.main;
            if (OverrideCam != null) Cam = OverrideCam;
            if (Cam == null)
            {
                bActive = false;
                if (!OverrideBActive) OwningTimeline.EffectFinished(this);
                return;
            }
            startPosition = Cam.transform.localPosition;
            timer = 0f;            
        }
        void Update()
        {
            if (!bActive && !OverrideBActive) return;
            // Under override with no camera yet, EffectExecute runs first to choose one and record
            // its start position.
            if (OverrideBActive && Cam == null) EffectExecute();
            timer += Time.deltaTime;
            // The shake curve repeats every 1/speed seconds, e.g. speed 2 and timer 0.7 give 1.4 %
            // 1 = 0.4, while the blend curve spans 0 to 1 over Duration.
            var cameraShakeFactor = ShakeLoop.Evaluate((timer * speed) % 1)
                * blendCurve.Evaluate(timer / Duration);
            Cam.transform.localPosition = startPosition + (offset * cameraShakeFactor);
            if(timer >= Duration)
            {
                // Stop
                Cam.transform.localPosition = startPosition;
                bActive = false;
                if (!OverrideBActive) OwningTimeline.EffectFinished(this);
                timer = 0f;
                OverrideBActive = false;
            }
        }        
	}
}
