/*
 * Applies a one-shot physical hit reaction to the target and finishes in the same call. The push
 * direction runs from the hit position toward the target's position, and its strength is a random
 * value in ForceMinMax. A head hit drives the fixed bone "Head" with a z-flipped direction. Other
 * hits drive the effector named by a randomly picked HitEffectNames entry. A missing target,
 * extension or name logs a warning and applies nothing.
 */
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.ThirdPartyExtension;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class HitReactionEffect : AVisualEffect
    {
        private const string HEAD_HITEFFECT_NAME = "Head";
        public string[] HitEffectNames;
        public bool IsAHeadHit;
        /// <summary>
        /// x is the lower and y the upper force bound; the default (1, 1) always gives force 1.
        /// </summary>
        public Vector2 ForceMinMax = Vector2.one;

        #region implemented abstract members of AVisualEffect

        protected override void Execute()
        {
            SetHitReactionEffect();
            FinishEffect();
        }

        #endregion

        private void SetHitReactionEffect()
        {
            if (VisualEffectParameters.Target != null)
            {
                var hitReactionExtension = TargetObjectController.GameObject.GetComponent<HitReactionExtension>();
                if (hitReactionExtension != null)
                {
                    Vector3 source = VisualEffectParameters.TargetWorldPosition;
                    Vector3 objectWorldPosition = TargetObjectController.WorldPosition;
                    // A hit position equal to the target's own position would give a zero
                    // direction, so the source entity's position is used instead.
                    if (source == objectWorldPosition)
                    {
                        source = VisualEffectParameters.Source.WorldPosition;
                    }
                    // Example: target at (0, 0, 5) and source at (0, 0, 0) give direction (0, 0,
                    // 1).
                    Vector3 normalizedForceDirection = (objectWorldPosition - source).normalized;
                    if (HitEffectNames.Length > 0)
                    {
                        // The integer overload excludes the upper bound, so index runs from 0 to
                        // Length - 1.
                        int index = Random.Range(0, HitEffectNames.Length);
                        string hitEffectName = HitEffectNames[index];
                        if (!string.IsNullOrEmpty(hitEffectName))
                        {
                            float force = Random.Range(ForceMinMax.x, ForceMinMax.y);
                            // For head hits the picked name only has to be non-empty; the bone
                            // used is always "Head".
                            if (IsAHeadHit)
                            {
                                // Only z is negated: direction (0, 0, 1) becomes (0, 0, -1) before
                                // scaling by force.
                                var adjustedForceDirection = new Vector3(normalizedForceDirection.x,
                                    normalizedForceDirection.y, -normalizedForceDirection.z);
                                hitReactionExtension.ExecuteHitEffectBone(HEAD_HITEFFECT_NAME,
                                    adjustedForceDirection*force);
                            }
                            else
                            {
                                hitReactionExtension.ExecuteHitEffectEffector(hitEffectName,
                                    normalizedForceDirection*force);
                            }
                        }
                        else
                        {
                            Debug.LogWarning($"HitEffecNames at index {index} IsNullOrEmpty!");
                        }
                    }
                    else
                    {
                        Debug.LogWarning("No HitEffecNames set (length <= 0)!");
                    }
                }
                else
                {
                    Debug.LogWarning(
                        $"Could not find HitReactionExtension component for {TargetObjectController.GameObject.name}!",
                        TargetObjectController.GameObject);
                }
            }
            else
            {
                Debug.LogWarning("VisualEffectParameters.Target is null!");
            }
        }
    }
}
