/*
 * Spawns a weapon's projectile prefab at the source's muzzle and moves it each frame in a straight
 * line to a target point, then plays an impact effect chosen by the target's material. Execute
 * resolves the start point, the end point, the impact material, the prefab and the speed. The end
 * point is a free position, or a context anchor, or a controller anchor, or the target's position,
 * plus random side and height jitter. Update runs only when the prefab loaded and carries an
 * XWeaponTrail; otherwise Execute finishes at once. On arrival the trail is handed to
 * DestroyXWeaponTrailInTime and the effect finishes. ResetAndDeactivate clears the flight state so
 * the component can run again.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.ExternalAssets.XWeaponTrail;
using RENSAREN.UnityCommons.ExternalAssets.XWeaponTrailExtensions;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class ProjectileEffect : AVisualEffect
    {
        /// <summary>
        /// Impact material for targets without a LogicLevelMaterialHolder; mImpactMaterial is only
        /// assigned when a target entity exists.
        /// </summary>
        public LogicLevelMaterial DefaultMaterial;
        private GameObject mProjectileInstance;
        private Vector3 mSourcePosition;
        private bool mStarted;
        private Vector3 mTargetPosition;
        private float mTimeAccum;
        private XWeaponTrail mXWeaponTrailComponent;
        private LogicLevelMaterial mImpactMaterial;

        /// <summary>
        /// 2D to calculate a evenly point at a side of a circle
        /// </summary>
        [UsedImplicitly] public MinMax SideOffset = new MinMax { Min = -0.15f, Max = 0.15f };

        /// <summary>
        /// 1D to calculate a even point at its height
        /// </summary>
        [UsedImplicitly] public MinMax HeightOffset = new MinMax { Min = -0.15f, Max = 0.15f };
        [UsedImplicitly] public string SourceAnchorName = "muzzle";
        [UsedImplicitly] public string TargetAnchorName = "body";

        [UsedImplicitly] public float TravelSpeed = 10f;

        /// <summary>
        /// Distance to the end point in the previous frame; starting at float.MaxValue means the
        /// first frame can never count as an overshoot.
        /// </summary>
        private float mOldDistance = float.MaxValue;


        #region implemented abstract members of AVisualEffect

        protected override void Execute()
        {
            IUnityEntityController source = VisualEffectParameters.Source;
            Transform sourceAnchor = EffectHelper.GetMuzzleAnchorForEquippedWeapon(source, "handr", SourceAnchorName);
            // Without a muzzle anchor the projectile starts at the source entity's world position.
            if (sourceAnchor == null)
            {
                mSourcePosition = source.WorldPosition;
            }
            else
            {
                mSourcePosition = sourceAnchor.position;
            }

            if (VisualEffectParameters.Target == null)
            {
                // target as position
                mTargetPosition = VisualEffectParameters.TargetWorldPosition;
            }
            else
            {
                bool anchorFound = false;

                var targetHitAreaComponent = VisualEffectParameters.Context.Get<TargetHitAreaComponent>();
                if (targetHitAreaComponent != null)
                {
                    // overwrite anchor name
                    TargetAnchorName = targetHitAreaComponent.AnchorName;
                }

                IUnityEntityController target = VisualEffectParameters.Target;
                var interactiveObjectAnchorsComponent = VisualEffectParameters.Context.Get<InteractiveObjectAnchorsComponent>();
                // Matches the first anchor whose name contains TargetAnchorName as a substring, so
                // "body" also matches a name like "upper_body".
                InteractiveObjectAnchorsComponent.Anchor anchor = interactiveObjectAnchorsComponent?.Anchors.FirstOrDefault(a => a.Name.Contains(TargetAnchorName));
                if (anchor != null)
                {
                    anchorFound = true;
                    mTargetPosition = anchor.Position.ToVector3D().ToVector3();
                }

                if (!anchorFound)
                {
                    // else search for anchor in Controllers Anchors
                    Transform targetAnchor = target.Anchors.Get(TargetAnchorName);
                    mTargetPosition = targetAnchor == null ? target.WorldPosition : targetAnchor.position;
                }
                // The cross product with up gives a horizontal axis across the flight line:
                // direction (0, 0, 1) gives (-1, 0, 0). A straight vertical flight gives a zero
                // axis, so only the height jitter applies.
                var sidePoint = Vector3.Cross((mTargetPosition - mSourcePosition).normalized, Vector3.up);
                float sideValue = UnityEngine.Random.Range(SideOffset.Min, SideOffset.Max);
                float heightValue = UnityEngine.Random.Range(HeightOffset.Min, HeightOffset.Max);
                // With the default ±0.15 ranges the end point moves at most 0.15 sideways and 0.15
                // vertically.
                mTargetPosition += Vector3.up * heightValue + sidePoint * sideValue;

                LogicLevelMaterialHolder logicLevelMaterial = VisualEffectParameters.Target.GameObject.GetComponentInChildren<LogicLevelMaterialHolder>();
                mImpactMaterial = logicLevelMaterial != null ? logicLevelMaterial.Material : DefaultMaterial;
            }

            var weaponDefinition = VisualEffectParameters.Context.Get<WeaponDefinitionComponent>();
            if (weaponDefinition != null)
            {
                if (!string.IsNullOrEmpty(weaponDefinition.ProjectilePrefab))
                {
                    var projectilePrefab = Resources.Load<GameObject>(weaponDefinition.ProjectilePrefab);
                    mProjectileInstance = projectilePrefab != null ? UnityEngine.Object.Instantiate(projectilePrefab, mSourcePosition, Quaternion.identity) : null;

                    if (mProjectileInstance != null)
                    {
                        // Aims the projectile along the jittered flight line.
                        mProjectileInstance.transform.forward = (mTargetPosition - mSourcePosition).normalized;
                        mXWeaponTrailComponent = mProjectileInstance.GetComponent<XWeaponTrail>();
                        if (mXWeaponTrailComponent != null)
                        {
                            // Update reads the trail's MaxFrame and Fps, so flight only starts
                            // when a trail is present.
                            mStarted = true;
                            mXWeaponTrailComponent.Activate();
                        }
                        else
                        {
                            Debug.LogWarning(
                                $"No XWeaponTrail component found on {mProjectileInstance}.",
                                mProjectileInstance);
                        }
                    }
                    else
                    {
                        Debug.LogWarning($"Could not load {weaponDefinition.ProjectilePrefab} from Resources.");
                    }
                }
                else
                {
                    Debug.LogWarning($"weaponDefinition.ProjectilePrefab IsNullOrEmpty for {source.GameObject}.");
                }

                // A weapon speed of 0 or less keeps the inspector speed, 10 by default.
                TravelSpeed = weaponDefinition.ProjectileSpeed > 0f ? weaponDefinition.ProjectileSpeed : TravelSpeed;
            }
            else
            {
                Debug.LogWarning($"No WeaponDefinitionComponent found on {source.GameObject.name}",
                    source.GameObject);
            }

            // No flight was started, so the effect finishes immediately and Update does nothing.
            if (!mStarted)
            {
                FinishEffect();
            }
        }

        public override void ResetAndDeactivate()
        {
            mStarted = false;
            mTimeAccum = 0.0f;
            // Resetting mOldDistance prevents the next flight from ending on its first frame.
            mOldDistance = float.MaxValue;
        }

        #endregion

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            float length = Vector3.Distance(mTargetPosition, mSourcePosition);
            // Example: 20 units at speed 10 give a 2 s flight, so after 1 s t = 0.5 and the
            // projectile is halfway.
            float travelDuration = length / TravelSpeed;

            mTimeAccum += Time.deltaTime;
            // Vector3.Lerp clamps t to 1, so the projectile never passes the end point.
            mProjectileInstance.transform.position =
                Vector3.Lerp(mSourcePosition, mTargetPosition, mTimeAccum / travelDuration);

            float distance = Vector3.Distance(mProjectileInstance.transform.position, mTargetPosition);
            // The flight ends within 0.01 units of the end point, or as soon as the distance grows
            // compared with the previous frame.
            if (distance <= 0.01f || mOldDistance < distance)
            {
                mStarted = false;

                PlayImpactEffects();

                // Lifetime of the trail in seconds: for example, 30 frames at 60 fps give 0.5 s
                // for the trail to fade before destruction.
                float destroyTime = mXWeaponTrailComponent.MaxFrame / mXWeaponTrailComponent.Fps;
                var destroyer = mProjectileInstance.AddComponent<DestroyXWeaponTrailInTime>();
                if (mXWeaponTrailComponent != null)
                {
                    destroyer.Trail = mXWeaponTrailComponent;
                }
                destroyer.DestroyTime = destroyTime;

                FinishEffect();
            }

            mOldDistance = distance;
        }

        public void PlayImpactEffects()
        {
            if (mImpactMaterial != null && mImpactMaterial.ImpactParticleEffect != null)
            {
                GameObject impactEffect = UnityEngine.Object.Instantiate(mImpactMaterial.ImpactParticleEffect, mTargetPosition, Quaternion.identity);
                // The impact faces from the source entity toward TargetWorldPosition, not from the
                // muzzle along the jittered flight line.
                impactEffect.transform.forward = VisualEffectParameters.TargetWorldPosition - VisualEffectParameters.Source.WorldPosition;
            }
        }
    }
}
