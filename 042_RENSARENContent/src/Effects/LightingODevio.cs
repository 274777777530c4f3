/*
 * Two effects work together here. LightingMainEffect blends the master directional light and the
 * global shader color from their starting values toward the end colors over inDuration, then
 * holds. LightingOutEffect clears the main effect's inOut flag, which makes it run the blend back
 * down and finish when its timer reaches zero. The out effect needs a reference to an active main
 * effect for the change to matter.
 */
using UnityEngine;
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Effects;

namespace RENSAREN.Content.Effects
{
    class LightingOutEffect : BaseEffect
    {
        public LightingMainEffect lightingMainEffect;


        protected override void EffectExecute()
        {

            if (lightingMainEffect != null)
                lightingMainEffect.inOut = false;
        }
    }
    class LightingMainEffect : BaseEffect
    {

        public bool inOut = true;
        /// <summary>
        /// timer holds seconds of progress; normalizedTime is that progress as a 0..1 fraction of
        /// inDuration, and it drives both color blends.
        /// </summary>
        float timer = 0;
        float normalizedTime = 0;

        public bool lastInOut = true;
        public float inDuration;
        public float outDuration;
        public Color endColor;
        public Color endGlobalColor;

        Color startColor;
        Color startGlobalColor;
        Color currentGlobalColor;

        Light mainlight;
        public bool pause;

        protected override void EffectExecute()
        {
            print("lightInit");
            if (SourceAnchors == null)
            {
                endEffect();
                return;
            }

            Transform mainLigthAnchor = SourceAnchors.FindGlobalAnchor("Directional_MasterLight");
            // Ends the effect if the anchor "Directional_MasterLight" is not found or has no
            // light.
            if (mainLigthAnchor == null || mainLigthAnchor.light == null)
            {
                endEffect();
                return;
            }
            mainlight = mainLigthAnchor.light;

            // The starting colors are captured so the reverse phase can blend back to them.
            startColor = mainlight.color;
            startGlobalColor = ShaderGlobals._globalColor;

            timer = 0;
            print("lightStart");
        }

        /// <summary>
        /// Clears bActive first so Update stops writing colors, then tells the owning timeline this
        /// effect is done.
        /// </summary>
        void endEffect()
        {

            bActive = false;
            OwningTimeline.EffectFinished(this);
        }
        /// <summary>
        /// Returns the flags to the forward phase for the next run; the light and shader colors
        /// already written are not restored.
        /// </summary>
        public override void ResetAndDeactivate()
        {
            bActive = false;
            timer = 0;
            inOut = true;
            lastInOut = true;
        }

        void Update()
        {
            if (!bActive)
                return;

            // Runs once, on the frame where inOut changes from true to false.
            if (lastInOut && !inOut)
            {
                timer = outDuration * normalizedTime;
                pause = false;
            }
            lastInOut = inOut;

            // While held at the end colors, nothing advances until inOut turns false, which clears
            // pause above.
            if (pause)
                return;

            // Counts up in the forward phase and down in the reverse phase.
            timer += Time.deltaTime * (inOut ? 1 : -1);
            normalizedTime = Mathf.Clamp01(timer / inDuration);

            mainlight.color = Color.Lerp(startColor, endColor, normalizedTime);
            ShaderGlobals._globalColor = Color.Lerp(startGlobalColor, endGlobalColor, normalizedTime);

            if (inOut && timer >= inDuration)
            {
                pause = true;
                print("lightPause");
            }

            if (!inOut && timer <= 0)
            {
                endEffect();
                print("lightEnd");
            }

        }


    }
}
