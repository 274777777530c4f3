/*
 * Runs material effects on a character or transform and finishes once every one of them has
 * reported back. EffectExecute picks the target in one of two ways. It uses TargetTransform or
 * FilteredTargets, or it takes the Environment agent named by EffectTarget, with an optional
 * anchor. It then hands that target to ApplyMaterialEffect. That method prepares each matching
 * BaseMaterialEffect with this object's shader, color, duration and curve, passes EndSubEffect as
 * its callback and raises mActiveEffectCount. EndSubEffect lowers the count and calls Finish at
 * most once per run, when the count is no longer above zero. ResetAndDeactivate ends every
 * prepared effect and clears the shared state.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity;
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

#endregion

namespace RENSAREN.Content.Effects
{
    public class MaterialEffectTriggerEffect : BaseEffect
    {
        #region Public Fields

        /// <summary>
        ///     Targetanchor for materialeffect
        /// </summary>
        public string TargetAnchor = "";

        /// <summary>
        /// Used only when UseNewWayToGetAgent is false; when set it replaces FilteredTargets as the
        /// single target.
        /// </summary>
        public UnityEngine.Transform TargetTransform;

        public UnityEngine.Shader shader;

        /// <summary>
        /// The three-argument Color constructor leaves alpha at 1.
        /// </summary>
        public UnityEngine.Color color = new UnityEngine.Color(0, 0.71f, 1);

        /// <summary>
        /// Chooses whether each prepared effect is started with FadeIn or with FadeOut.
        /// </summary>
        public bool FadeIn;

        public bool OverrideCurve;

        public AnimationCurve Curve;

        public float Duration;

        /// <summary>
        /// A null MeshTag is not treated as empty: it matches only effects whose own MeshTag is
        /// null.
        /// </summary>
        public string MeshTag;

        public bool UseNewWayToGetAgent;

        /// <summary>
        /// Read only when UseNewWayToGetAgent is true.
        /// </summary>
        public AgentFilter EffectTarget;

        #endregion

        #region Private Fields

        /// <summary>
        /// Every effect prepared since the last reset, so ResetAndDeactivate can end them; finished
        /// effects stay in the list.
        /// </summary>
        private readonly List<BaseMaterialEffect> mChangedEffects = new List<BaseMaterialEffect>();

        /// <summary>
        /// Example: three matching effects raise it to 3, and the third EndSubEffect call brings it
        /// to 0 and finishes.
        /// </summary>
        private int mActiveEffectCount = 0;

        /// <summary>
        /// Stops Finish from running twice when later callbacks push the count further down.
        /// </summary>
        private bool mFinishedEffect = false;

        private string mEffectParentName;

        #endregion

        /// <summary>
        /// The compiler removes calls to this method unless the VERBOSE symbol is defined.
        /// </summary>
        [Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning("MaterialEffectTriggerEffect.cs:" + message, parameters);
        }

        protected override void EffectExecute()
        {
            // Name of the nearest ancestor sitting directly under an object called "_Timelines",
            // or of the scene root when there is none.
            mEffectParentName = GetRootParent("_Timelines", transform).name;

            // Without a shader nothing is started, so the effect finishes at once.
            if (shader == null)
            {
                Finish();
                return;
            }

            // Cleared here so a reused instance can finish again after an earlier run.
            mFinishedEffect = false;
            if (!UseNewWayToGetAgent)
            {
                if (TargetTransform == null)
                {
                    // With no filtered targets no effect is prepared, so EndSubEffect drops the
                    // count below zero and finishes.
                    if (FilteredTargets.Any())
                        FilteredTargets.Apply(
                            a => ApplyMaterialEffect(a.GameObject.transform));
                    else
                    {
                        EndSubEffect();
                    }
                }
                else
                {
                    ApplyMaterialEffect(TargetTransform);
                }
            }
            else
            {
                // A missing agent, game object or CharacterAnchorPoints component throws
                // NullReferenceException, which is written to the console. No effect starts in
                // that case, and the effect ends itself.
                try
                {
                    UnityEngine.Transform targetObject = null;
                    // A value not listed leaves targetObject null, and then nothing is applied.
                    switch (EffectTarget)
                    {
                        case AgentFilter.Source:
                            targetObject = Environment.Source.GameObject.transform;
                            break;
                        case AgentFilter.MainTarget:
                            targetObject = Environment.MainTarget.GameObject.transform;
                            break;
                        case AgentFilter.SourceCore:
                            targetObject = Environment.SourceCore.GameObject.transform;
                            break;
                    }

                    if (targetObject != null)
                    {
                        if (!string.IsNullOrEmpty(TargetAnchor))
                        {
                            // With a TargetAnchor, the search for material effects starts at the
                            // named anchor instead of at the agent root.
                            var component = targetObject.GetComponent<CharacterAnchorPoints>();

                            targetObject = component.FindAnchor(TargetAnchor);
                        }

                        ApplyMaterialEffect(targetObject);
                    }
                }
                catch (NullReferenceException e)
                {
                    Console.WriteLine(gameObject.GetFullHierarchyPath() + ":" + e);
                    EndSubEffect();
                }
            }
        }

        private void ApplyMaterialEffect(UnityEngine.Transform target)
        {
            // Passing true includes inactive children, so material effects on disabled meshes are
            // also picked up. An empty MeshTag matches every effect. Otherwise only effects with an
            // equal tag are used.
            var matEffects = target.GetComponentsInChildren<BaseMaterialEffect>(true)
                .Where(effect => effect.MeshTag == MeshTag || MeshTag == string.Empty).ToArray();

            if (matEffects.Length > 0)
            {
                foreach (var effect in matEffects)
                {
                    // Recorded before preparing so that a later reset reaches this effect.
                    mChangedEffects.Add(effect);

                    // EndSubEffect is passed as the callback that lowers mActiveEffectCount for
                    // this effect.
                    effect.EffectPrepare(shader, Duration, color, OverrideCurve, Curve, EndSubEffect);
                    mActiveEffectCount++;

                    if (FadeIn) effect.FadeIn();
                    else effect.FadeOut();
                }
            }
            else
            {
                // With no matching material effects under the target, the count goes from 0 to -1,
                // which is still not above zero, so the effect finishes immediately.
                EndSubEffect();
            }
        }

        public override void ResetAndDeactivate()
        {
            // Every prepared effect is told to end before the list is emptied.
            mChangedEffects.Apply(e => e.EndMainEffect());
            mChangedEffects.Clear();
            mFinishedEffect = false;
            mActiveEffectCount = 0;
        }

        private void EndSubEffect()
        {
            mActiveEffectCount--;

            if (mActiveEffectCount > 0)
                return;

            if (mFinishedEffect) return;

            mFinishedEffect = true;
            // Marked inactive before Finish runs.
            bActive = false;
            Finish();
        }

        protected override void Finish()
        {
            base.Finish();
        }

        public enum AgentFilter
        {
            Source,
            MainTarget,
            SourceCore
        }

        /// <summary>
        /// Recursive climb: for Root/_Timelines/A/B, starting at B it moves to A, whose parent is
        /// named "_Timelines", and returns A.
        /// </summary>
        private UnityEngine.Transform GetRootParent(string terminateOnName, UnityEngine.Transform child)
        {
            if (child.parent != null && child.parent.name != terminateOnName)
                return GetRootParent(terminateOnName, child.parent);
            else
                return child;

        }
    }
}
