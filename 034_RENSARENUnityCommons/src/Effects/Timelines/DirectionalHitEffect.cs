/*
 * Chooses a hit reaction direction on the target and writes it to the target Animator's
 * HitDirectionID integer. Both positions are flattened onto the XZ plane, and the unit attack
 * direction from source to target is compared with the target's forward and left vectors using a
 * 45° threshold. Nothing is written when the target has no CharacterControls.CharacterController
 * component, is flagged Dead in its Animator, or no direction is found. Every path ends in
 * FinishEffect within Execute, so the effect has no per-frame work.
 */
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations.Parameters;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    /// <summary>
    /// Changes the hit direction variation (more detailed), depending on the nature of the hit.
    /// The already set value is preserved if no direction can be identified!
    /// </summary>
    public class DirectionalHitEffect : AVisualEffect {
        /// <summary>
        /// These values are cast to int and sent to the Animator; None (0) is never sent.
        /// </summary>
        private enum HitDirectionSkillId {
            None = 0,
            HitFromFront = 1,
            HitFromBack = 2,
            HitFromLeft = 3,
            HitFromRight = 4
        }

        protected override void Execute() {
            HitDirectionSkillId hitDirectionSkillId = HitDirectionSkillId.None;

            // We don't want to display hits on already dead entities
            if (VisualEffectParameters.Target.GameObject.GetComponent<global::RENSAREN.UnityCommons.CharacterControls.CharacterController>() != null) {
                // The Animator is expected on the same GameObject as the character controller.
                Animator animator = VisualEffectParameters.Target.GameObject.GetComponent<Animator>();

                if (!animator.GetBool(AnimatorParameters.Dead.Name)) {
                    // The value is angle = 45 degree => angleDotComparisonValue = cos(angle)
                    float angleDotComparisonValue = Mathf.Cos(45 * Mathf.Deg2Rad);

                    // First, determine the attack direction
                    Vector3 flatSourcePosition = VisualEffectParameters.Source.WorldPosition;
                    // The target position comes from TargetObjectController, while the source
                    // position comes from the source entity.
                    Vector3 flatTargetPosition = TargetObjectController.WorldPosition;

                    if (flatSourcePosition == flatTargetPosition) {
                        flatSourcePosition = VisualEffectParameters.Source.WorldPosition;
                    }

                    // Heights are dropped so only horizontal offset counts. If both points
                    // coincide horizontally, Unity's normalized yields a zero vector.
                    flatSourcePosition.y = 0;
                    flatTargetPosition.y = 0;
                    Vector3 attackDirection = (flatTargetPosition - flatSourcePosition).normalized;

                    Vector3 targetViewDirection = TargetObjectController.ForwardDirection;
                    // Rotates forward by 90° in the XZ plane toward the left. A target facing +Z
                    // (0,0,1) gets (-1,0,0) as its left.
                    Vector3 targetViewDirectionLeft = new Vector3(-targetViewDirection.z, 0, targetViewDirection.x);

                    // Check the attack direction roughly relative to the objects orientation (Y is assumed to be up)

                    // the values are expected to be normalized vectors
                    float dotFrontBack = Vector3.Dot(attackDirection, targetViewDirection);

                    // The threshold is cos 45° ≈ 0.707. Example: source at (0,0,-5), target at the
                    // origin facing +Z: attack direction (0,0,1), dot 1, so the attacker is behind
                    // the target.
                    if (dotFrontBack >= angleDotComparisonValue) {
                        hitDirectionSkillId = HitDirectionSkillId.HitFromBack;
                    }
                    else if (dotFrontBack <= -angleDotComparisonValue) {
                        // The attack runs against the facing direction, so it comes from the
                        // front.
                        hitDirectionSkillId = HitDirectionSkillId.HitFromFront;
                    }
                    else {
                        float dotLeftRight = Vector3.Dot(attackDirection, targetViewDirectionLeft);

                        // An attack moving toward the target's left means the attacker stands on
                        // its right. Example: source at (5,0,0), target facing +Z: attack
                        // direction (-1,0,0), dot with left is 1, giving HitFromRight.
                        if (dotLeftRight >= angleDotComparisonValue) {
                            hitDirectionSkillId = HitDirectionSkillId.HitFromRight;
                        }
                        else if (dotLeftRight <= -angleDotComparisonValue) {
                            hitDirectionSkillId = HitDirectionSkillId.HitFromLeft;
                        }
                        else {
                            // For horizontal unit vectors the two dot products squared sum to 1,
                            // so one test normally passes. This branch is reached mainly with a
                            // zero attack direction, a forward vector that is not a horizontal
                            // unit vector, or rounding at exactly 45°.
                            Debug.LogWarning($"{OwningTimeline} - {nameof(DirectionalHitEffect)}: could not identify attack direction!");
                            Debug.LogWarning(
                                        $"{nameof(angleDotComparisonValue)}: {angleDotComparisonValue}, " +
                                        $"{nameof(flatSourcePosition)}: {flatSourcePosition}, " +
                                        $"{nameof(flatTargetPosition)}: {flatTargetPosition}, " +
                                        $"{nameof(attackDirection)}: {attackDirection}, " +
                                        $"{nameof(targetViewDirection)}: {targetViewDirection}, " +
                                        $"{nameof(targetViewDirectionLeft)}: {targetViewDirectionLeft}, " +
                                        $"{nameof(dotFrontBack)}: {dotFrontBack}, " +
                                        $"{nameof(dotLeftRight)}: {dotLeftRight}.");
                        }
                    }

                    if (hitDirectionSkillId != HitDirectionSkillId.None) {
                        animator.SetInteger(AnimatorParameters.HitDirectionID.Name, (int)hitDirectionSkillId);
                    }
                }
                else {
                    // Dead targets are only logged; the Animator is left untouched.
                    Debug.Log($"{nameof(DirectionalHitEffect)}.{nameof(Execute)}: {animator.gameObject.name} is already dead!");
                }
            }

            FinishEffect();
        }
    }
}
