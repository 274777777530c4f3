/*
 * Fades material effects in or out on filtered targets. Execute collects the matching
 * BaseMaterialEffect components under each target, prepares each one with the configured shader,
 * duration, color and curve, and starts a fade in or out. Each component is given EndEffect as its
 * callback. EndEffect reports completion to the timeline only once per run, and ResetAndDeactivate
 * resets any components that were changed but never finished.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;
using System.Diagnostics;
using Log = RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Content.Effects
{
    public class MaterialEffectTriggerFilteredEffect : MonoBehaviour, IVisualEffect
    {
        #region members
        public FilteredAgent Target;
        public Shader shader;
        public bool FadeIn;
        public Color color = new Color(0f, 0.71f, 1f);
        public bool OverrideCurve;
        public AnimationCurve Curve;
        public float Duration;
        public string MeshTag;

        /// <summary>
        /// Every component touched by the current run is kept here so that ResetAndDeactivate can
        /// reset them.
        /// </summary>
        private readonly List<BaseMaterialEffect> mChangedEffects = new List<BaseMaterialEffect>();
        private bool mFinishedEffect;

        private ITimeline mOwningTimeline;
        #endregion

        /// <summary>
        /// With the Conditional attribute, calls to this method are dropped unless the VERBOSE
        /// symbol is defined, so their arguments are not evaluated either.
        /// </summary>
        [Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Log.Logger.Warning(string.Format("MaterialEffectTriggerEffect.cs:{0}", message), parameters);
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            mFinishedEffect = false;

            if (shader == null)
            {
                LogWarning("Oops, forgot to set shact effect effect on {0}", gameObject.name);
                // Without a shader the effect finishes at once.
                EndEffect();
                return;
            }

            VisualActivityParameters entity = EffectHelper.ToParameters(programmingEnvironment);
            var target = Target.FilterTarget(entity);
            target.Apply(a => ApplyMaterialEffect(a.GameObject.transform));
        }

        private void ApplyMaterialEffect(Transform target)
        {
            // Inactive children are included. An empty MeshTag matches every component; otherwise
            // only components with the same tag are used.
            var matEffects = target.GetComponentsInChildren<BaseMaterialEffect>(true)
                .Where(effect => effect.MeshTag == MeshTag || MeshTag == string.Empty).ToArray();

            if (matEffects.Length > 0)
            {
                foreach (var effect in matEffects)
                {
                    mChangedEffects.Add(effect);
                    LogWarning("applied material effect to {0}", effect.gameObject.name);
                    effect.EffectPrepare(shader, Duration, color, OverrideCurve, Curve, EndEffect);
                    if (FadeIn == true)
                    {
                        effect.FadeIn();
                    }
                    else
                    {
                        effect.FadeOut();
                    }
                }
            }

            else
            {   
                LogWarning("set but not found material ? Character={0}", target.name);
                // A target with no matching material effects finishes the effect at once, even if other
                // targets still have effects running.
                EndEffect();
            }
        }

        public void ResetAndDeactivate()
        {
            // Components are reset only when the run did not finish. The list and the flag are
            // cleared in both cases, so the next Execute starts empty.
            if (!mFinishedEffect)
            {
                mChangedEffects.Apply(e => e.ResetEffect());
            }

            mChangedEffects.Clear();
            mFinishedEffect = false;
        }

        private void EndEffect()
        {
            // Several material effects share this callback, so the flag lets the first call notify
            // the timeline and makes later calls return.
            if (mFinishedEffect)
                return;

            mFinishedEffect = true;
            mOwningTimeline.EffectFinished(this);
        }
    }
}
