/*
 * Plays the visuals of one weapon shot and finishes in the same call. It spawns the weapon's
 * muzzle flash prefab from Resources at the source's muzzle anchor. It then kicks the Recoil
 * component on the target object. The flash is placed at the source, while the recoil and the
 * warnings use TargetObjectController's GameObject. Each missing definition, prefab or component
 * logs a warning and skips only that part.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RootMotion.FinalIK;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class ShootEffect : AVisualEffect
    {
        /// <summary>
        /// Strength passed to Recoil.Fire for each shot.
        /// </summary>
        [Header("Recoil")] public float Magnitude = 1f;
        [Header("Muzzle")] public string MuzzleAnchorName = "muzzle";
        /// <summary>
        /// When true the flash is parented to the muzzle and follows it; otherwise it stays where
        /// it was spawned.
        /// </summary>
        public bool AnchorToAnchor;
        /// <summary>
        /// Per-axis Euler angle ranges in degrees, added on top of the muzzle orientation.
        /// </summary>
        public MinMaxVector3 RandomRotation;
        private GameObject mMuzzleInstance;


        #region implemented abstract members of AVisualEffect

        protected override void Execute()
        {
            GameObject targetGameObject = TargetObjectController.GameObject;
            WeaponDefinitionComponent weaponDefinition = VisualEffectParameters.Context.Get<WeaponDefinitionComponent>();

            // The flash is spawned before the recoil, and both are done before FinishEffect.
            InitializeMuzzleFlash(targetGameObject, weaponDefinition);
            InitializeRecoil(targetGameObject);
            FinishEffect();
        }

        #endregion

        private void InitializeMuzzleFlash(GameObject targetGameObject, WeaponDefinitionComponent weaponDefinition)
        {
            if (weaponDefinition != null)
            {
                if (!string.IsNullOrEmpty(weaponDefinition.MuzzleFlashPrefab))
                {
                    Transform muzzle = EffectHelper.GetMuzzleAnchorForEquippedWeapon(VisualEffectParameters.Source,
                        "handr",
                        MuzzleAnchorName);
                    var muzzleFlashPrefab = Resources.Load(weaponDefinition.MuzzleFlashPrefab, typeof(GameObject));
                    mMuzzleInstance = muzzleFlashPrefab != null
                        ? (GameObject) UnityEngine.Object.Instantiate(muzzleFlashPrefab, muzzle.position, muzzle.rotation)
                        : null;
                    if (mMuzzleInstance != null)
                    {
                        if (AnchorToAnchor)
                        {
                            // SetParent keeps the world pose, so the local pose is zeroed
                            // afterwards to snap the flash exactly onto the muzzle.
                            mMuzzleInstance.transform.SetParent(muzzle);
                            mMuzzleInstance.transform.localPosition = Vector3.zero;
                            mMuzzleInstance.transform.localRotation = Quaternion.identity;
                        }

                        // Example: Min (0, 0, -10) and Max (0, 0, 10) give a random roll of up to
                        // 10 degrees either way around z.
                        float xRotation = Random.Range(RandomRotation.Min.x, RandomRotation.Max.x);
                        float yRotation = Random.Range(RandomRotation.Min.y, RandomRotation.Max.y);
                        float zRotation = Random.Range(RandomRotation.Min.z, RandomRotation.Max.z);
                        // Rotate works in local space, so the jitter is relative to the muzzle
                        // orientation whether or not the flash was parented.
                        mMuzzleInstance.transform.Rotate(xRotation, yRotation, zRotation);
                    }
                    else
                    {
                        Debug.LogWarning($"Could not load {weaponDefinition.MuzzleFlashPrefab} from Resources.");
                    }
                }
                else
                {
                    Debug.LogWarning($"weaponDefinition.MuzzleFlashPrefab IsNullOrEmpty for {VisualEffectParameters.Source.GameObject}.");
                }
            }
            else
            {
                Debug.LogWarning($"No WeaponDefinitionComponent found on {targetGameObject.name}",
                    targetGameObject);
            }
        }

        private void InitializeRecoil(GameObject targetGameObject)
        {
            // Only the target GameObject itself is searched, not its children.
            var recoilComponent = targetGameObject.GetComponent<Recoil>();
            if (recoilComponent != null)
            {
                recoilComponent.Fire(Magnitude);
            }
            else
            {
                Debug.LogWarning($"No Recoil component found on {targetGameObject.name}",
                    targetGameObject);
            }
        }
    }
}
