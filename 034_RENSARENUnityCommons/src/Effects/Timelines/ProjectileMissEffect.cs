/*
 * Flies a weapon's projectile from the source's muzzle toward a missed shot's target point and
 * plays impact effects where it stops. Execute casts a ray along the shot. The nearest hit on an
 * object marked as cover shortens the flight to that point and supplies a reflection direction and
 * an impact material. Execute then spawns the weapon's projectile prefab and starts its trail;
 * without a trail the effect finishes at once. Update moves the projectile each frame and, on
 * arrival, calls PlayImpactEffects, hands the trail to a timed destroyer and finishes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.ExternalAssets.XWeaponTrail;
using RENSAREN.UnityCommons.Inspectors;
using RENSAREN.UnityCommons.Visualization.FloatingTexts;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.ExternalAssets.XWeaponTrailExtensions;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class ProjectileMissEffect : AVisualEffect
    {
        /// <summary>
        /// Resources path of the impact particles used when nothing with a material was hit, or
        /// when that material has no particle effect.
        /// </summary>
        private const string DEFAULT_MISS_PARTICLE_EFFECT = "FX/MissImpacts/MissImpact_Default_01";

        private Vector3 mDirectionVector;
        /// <summary>
        /// True only when cover stopped the shot; this decides whether the floating text appears.
        /// </summary>
        private bool mHitSomething;

        private GameObject mProjectileInstance;
        /// <summary>
        /// Direction the impact particles' up axis is turned to; it stays Vector3.up when nothing
        /// was hit.
        /// </summary>
        private Vector3 mReflectVector;
        private Vector3 mSourcePosition;
        private bool mStarted;
        private Vector3 mTargetPosition;
        private float mTimeAccum;
        private XWeaponTrail mXWeaponTrailComponent;
        /// <summary>
        /// Material of the cover that was hit; null means default particles and no impact sound.
        /// </summary>
        private LogicLevelMaterial mImpactMaterial;

        [UsedImplicitly]
        public string FloatingText = "Miss";

        [GameLogicIdField(typeof(FloatingTextStyles))]
        public string FloatingTextStyle = "Default";

        /// <summary>
        /// Distance to the end point on the previous frame. It starts at float.MaxValue so the
        /// first frame can never count as moving away.
        /// </summary>
        private float mOldDistance = float.MaxValue;

        [UsedImplicitly]
        public LayerMask RaycastLayerMask = 2048;

        [UsedImplicitly]
        public string SourceAnchorName = "muzzle";

        /// <summary>
        /// Units per second; the weapon's ProjectileSpeed replaces it when that is positive.
        /// </summary>
        [UsedImplicitly]
        public float TravelSpeed = 10f;

        protected override void Execute()
        {
            var source = VisualEffectParameters.Source;
            var muzzleTransform = EffectHelper.GetMuzzleAnchorForEquippedWeapon(source, "handr", SourceAnchorName);
            mSourcePosition = muzzleTransform.position;
            mTargetPosition = VisualEffectParameters.TargetWorldPosition;
            mDirectionVector = mTargetPosition - mSourcePosition;
            mReflectVector = Vector3.up;
            mHitSomething = false;
            mImpactMaterial = null;

            // The ray reaches only as far as the target, so cover beyond the target point is
            // ignored. RaycastAll returns hits in no set order, which is why the loop below
            // searches for the nearest one.
            var hits = Physics.RaycastAll(mSourcePosition, mDirectionVector.normalized,
                                            Vector3.Distance(mTargetPosition, mSourcePosition), RaycastLayerMask);
            RaycastHit? closestHit = null;
            var closestDist = float.MaxValue;

            foreach (var hit in hits)
            {
                var gameLogicParametersHolder = hit.transform.GetComponent<GameLogicParametersHolder>();
                // Only hits carrying a GameLogicParametersHolder whose Cover is
                // CellCoverType.Cover can stop the projectile; other hits are passed over.
                if (gameLogicParametersHolder != null && gameLogicParametersHolder.Cover == CellCoverType.Cover)
                {
                    // Keeps the hit nearest the muzzle; on a tie the earlier hit stays.
                    if (Vector3.Distance(mSourcePosition, hit.point) >= closestDist) {continue;}
                    closestHit = hit;
                    closestDist = Vector3.Distance(mSourcePosition, hit.point);
                }
            }

            if (closestHit != null)
            {
                // The flight now ends at the cover surface instead of at the original target.
                mTargetPosition = ((RaycastHit) closestHit).point;
                
                // Reflect mirrors the shot about the surface normal; for example, a shot along +X
                // hitting a wall with normal -X reflects along -X.
                mReflectVector = Vector3.Reflect(mTargetPosition - mSourcePosition, ((RaycastHit) closestHit).normal);
                mHitSomething = true;

                // The material holder is looked for on the hit object and its parents.
                var holder = closestHit.Value.transform.GetComponentInParent<LogicLevelMaterialHolder>();
                if (holder != null)
                {
                    mImpactMaterial = holder.Material;
                }
            }

            var weaponDefinition = VisualEffectParameters.Context.Get<WeaponDefinitionComponent>();
            if (weaponDefinition != null)
            {
                if (!string.IsNullOrEmpty(weaponDefinition.ProjectilePrefab))
                {
                    var projectilePrefab = Resources.Load<GameObject>(weaponDefinition.ProjectilePrefab);
                    mProjectileInstance = projectilePrefab != null
                        ? Instantiate(projectilePrefab, mSourcePosition, Quaternion.identity)
                        : null;
                    // A missing prefab leaves the instance null and reaches the warning branch.
                    if (mProjectileInstance != null)
                    {
                        mProjectileInstance.transform.forward = (mTargetPosition - mSourcePosition).normalized;
                        mXWeaponTrailComponent = mProjectileInstance.GetComponent<XWeaponTrail>();
                        if (mXWeaponTrailComponent != null)
                        {
                            // The flight starts only when the prefab has a trail, because Update
                            // reads the trail's MaxFrame and Fps when the projectile lands.
                            mStarted = true;
                            mXWeaponTrailComponent.Activate();
                        }
                        else
                        {
                            Debug.LogWarning($"No XWeaponTrail component found on {mProjectileInstance}.", mProjectileInstance);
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

                // This writes the field itself, so the weapon's speed also carries over to later
                // runs whose weapon has no positive speed.
                TravelSpeed = weaponDefinition.ProjectileSpeed > 0 ? weaponDefinition.ProjectileSpeed : TravelSpeed;
            }
            else
            {
                Debug.LogWarning($"No WeaponDefinitionComponent found on {source.GameObject.name}", source.GameObject);
            }

            // With no started flight (no weapon definition, prefab or trail), the effect ends here
            // and Update stays idle.
            if (!mStarted)
            {
                FinishEffect();
            }
        }

        /// <summary>
        /// Returns the flight state to its starting values so the effect can run again.
        /// mOldDistance must go back to float.MaxValue, or the next flight could end on its first
        /// frame.
        /// </summary>
        public override void ResetAndDeactivate()
        {
            mStarted = false;
            mTimeAccum = 0f;
            mOldDistance = float.MaxValue;
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }

            // Travel time comes from distance and speed: 5 units at speed 10 take 0.5 s, so after
            // 0.25 s the projectile is halfway. Vector3.Lerp clamps its fraction, so the
            // projectile stops at the end point.
            var travelTime = Vector3.Distance(mTargetPosition, mSourcePosition) / TravelSpeed;
            mTimeAccum += Time.deltaTime;
            mProjectileInstance.transform.position = Vector3.Lerp(mSourcePosition, mTargetPosition,
                                                                  mTimeAccum / travelTime);

            var distance = Vector3.Distance(mProjectileInstance.transform.position, mTargetPosition);
            // The flight ends within 0.01 units of the end point, or when the distance grows from
            // one frame to the next.
            if (distance <= 0.01f || mOldDistance < distance)
            {
                mStarted = false;
                PlayImpactEffects();
                // The trail's MaxFrame divided by its Fps becomes the DestroyTime of a
                // DestroyXWeaponTrailInTime added to the projectile, together with the trail
                // itself.
                var destroyTime = mXWeaponTrailComponent.MaxFrame / mXWeaponTrailComponent.Fps;
                var destroyXWeaponTrailInTime = mProjectileInstance.AddComponent<DestroyXWeaponTrailInTime>();
                if (mXWeaponTrailComponent != null)
                {
                    destroyXWeaponTrailInTime.Trail = mXWeaponTrailComponent;
                }
                destroyXWeaponTrailInTime.DestroyTime = destroyTime;
                FinishEffect();
            }

            // Stored after the check so the next frame compares against this frame's distance.
            mOldDistance = distance;
        }

        /// <summary>
        /// Also callable from the component's context menu in the editor; it uses the end point,
        /// reflection and material that the last Execute left behind.
        /// </summary>
        [ContextMenu("EXECUTE")]
        public void PlayImpactEffects()
        {
            GameObject particleFx = null;

            // Particle choice: the hit material's own effect first, then the default Resources
            // prefab; when both are missing, no particles spawn.
            if (mImpactMaterial != null)
            {
                particleFx = mImpactMaterial.ImpactParticleEffect;
            }

            if (particleFx == null)
            {
                particleFx = Resources.Load<GameObject>(DEFAULT_MISS_PARTICLE_EFFECT);
            }

            if (particleFx != null)
            {
                var instantiate = Instantiate(particleFx, mTargetPosition, Quaternion.identity);
                // Points the particles' up axis along the reflected shot, or straight up when
                // nothing was hit.
                instantiate.transform.up = mReflectVector;
            }
            
            // An impact sound plays only for a hit with a material.
            if(mImpactMaterial != null) {
                var audioManager = VisualEffectParameters.AudioManager;
                //Create gameobject for the audio
                var go = new GameObject("MissSoundObject");
                // The sound object is registered, takes the source's character type, tails, weapon
                // type and weapon upgrade parameters plus the material's impact type, and is
                // destroyed in the callback passed to Trigger.
                audioManager.RegisterAsAudioObject(go);
                audioManager.TransferParameters(VisualEffectParameters.Source.GameObject, go, AudioParameters.charactertype, AudioParameters.tails, AudioParameters.weapontype, AudioParameters.weaponupgrade);
                audioManager.SetGameobject(go, AudioParameters.impacttype, mImpactMaterial.ImpactType);
                audioManager.Trigger(go, AudioParameters.play_impact, () => Destroy(go));
            }

            // Every call replaces the field, so the floating text is always the translated miss
            // text.
            FloatingText = LocalizationManager.Translate("FloatingText.Miss");
            // Shown only when the shot hit cover, at the impact point.
            if (!string.IsNullOrEmpty(FloatingText) && mHitSomething)
            {
                var floatingTextManager = VisualEffectParameters.FloatingTextManager;
                floatingTextManager.ShowFloatingText(new VisualEffectFloatingText(FloatingText, FloatingTextStyle,
                                                                                  null, null, mTargetPosition));
            }
        }
    }
}
