/*
 * Runs a timed material blend on the renderer of its object. EffectPrepare swaps every material's
 * shader and colour and records the originals. FadeIn or FadeOut then lets Update write a
 * curve-evaluated float to each material every frame. ResetEffect restores the shaders, colours
 * and curve and disables the component. An optional callback fires once: when a fade-in completes,
 * on reset, or when a later preparation begins.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    public class BaseMaterialEffect : MonoBehaviour
    {
        public bool bActive;
        public float Duration;
        public string FloatParam;
        public bool inOut = true;
        public AnimationCurve BlendCurve;
        public string ColorParam;
        public Color color;
        public string MeshTag;
        public string Name;

        /// <summary>
        /// Moves toward Duration during a fade-in and back toward zero during a fade-out.
        /// </summary>
        private float mTimer;
        private float mCurrentValue;
        private AnimationCurve mOriginalCurve;
        /// <summary>
        /// Originals are recorded in material order so that ResetEffect can restore them by
        /// position.
        /// </summary>
        private readonly List<Shader> mOriginalShader = new List<Shader>();
        private readonly List<Color> mOriginalColor = new List<Color>();
        private Action mCallback;

        /// <summary>
        /// Calls are dropped from builds that do not define VERBOSE.
        /// </summary>
        [Conditional("VERBOSE")]
        [StringFormatMethod("message")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning(string.Format("BaseMaterialEffect.cs:{0}",message), parameters);
        }

        public void EffectPrepare(Shader shader, float duration, Color color, bool doOverrideCurve, AnimationCurve curve)
        {
            // A callback still pending from an earlier preparation fires before its state is
            // overwritten.
            if (mCallback != null)
            {
                EndMainEffect();
            }
            bActive = false;
            enabled = true;
            Duration = duration;
            this.color = color;
            mTimer = 0;
            // The current curve is saved even when not overridden, so ResetEffect can always put
            // it back.
            mOriginalCurve = BlendCurve;
            if (doOverrideCurve)
            {
                BlendCurve = curve;
            }
            foreach (Material m in transform.renderer.materials)
            {
                mOriginalShader.Add(m.shader);
                m.shader = shader;
                mOriginalColor.Add(m.GetColor(ColorParam));
                m.SetColor(ColorParam, this.color);
            }
        }

        public void EffectPrepare(Shader shader, float duration, Color color, bool doOverrideCurve, AnimationCurve curve, Action finished)
        {
            EffectPrepare(shader, duration, color, doOverrideCurve, curve);
            mCallback = finished;
        }

        public void FadeIn()
        {
            bActive = true;
            inOut = true;
        }

        public void FadeOut()
        {
            bActive = true;
            inOut = false;
            mTimer = Duration;
        }

        private void Update()
        {
            if (!bActive) return;

            mTimer += Time.deltaTime * (inOut ? 1 : -1);
            // Example: with Duration 2 and the timer at 0.5, the curve is evaluated at 0.25. The
            // clamp keeps the input in the 0 to 1 range when the timer overshoots.
            mCurrentValue = BlendCurve.Evaluate(Mathf.Clamp01(mTimer / Duration));
            foreach (Material mat in transform.renderer.materials)
            {
                mat.SetFloat(FloatParam, mCurrentValue);
            }

            // The end of a fade-in keeps the swapped shaders, while the end of a fade-out calls
            // ResetEffect to restore the originals.
            if (inOut && mTimer >= Duration)
            {
                bActive = false;
                mTimer = Duration;
                if (mCallback != null)
                {
                    EndMainEffect();
                }
            }
            else if (!inOut && mTimer <= 0.0f)
            {
                ResetEffect();
            }
        }

        public void ResetEffect()
        {
            EndMainEffect();
            BlendCurve = mOriginalCurve;
            mTimer = 0.0f;
            bActive = false;
            inOut = false;
            // The index checks guard against more materials than recorded originals.
            for (int i = 0; i < transform.renderer.materials.Length; i++)
            {
                if (i < mOriginalShader.Count) transform.renderer.materials[i].shader = mOriginalShader[i];
                if (i < mOriginalColor.Count) transform.renderer.materials[i].SetColor(ColorParam, mOriginalColor[i]);
            }
            enabled = false;
        }

        public void EndMainEffect()
        {
            // Clearing the field before invoking means a callback that reaches EndMainEffect or
            // ResetEffect again does not run a second time.
            var callback = mCallback;
            mCallback = null; // prevent recursion

            if (callback != null)
            {
                callback();
            }
        }
    }
}
