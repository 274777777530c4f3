/*
 * Builds and removes one piece of equipped gear on a character. The constructor reads the entity's
 * EquippedPrefabComponent, loads the prefab under the gear path prefix and instantiates it. It
 * then either rebinds the gear's skinned meshes to the character's bones by name, or parents the
 * gear under a named anchor bone. Next it optionally applies a layer and the outline tag, hides
 * standard gear whose names match the behaviour's list, and switches off colliders on the Pickable
 * layer. The bone dictionary comes from the caller and is only read here, and Dispose detaches and
 * destroys the instance.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Gear;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Entity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.Agents
{
    public class VisualGear : IDisposable
    {
        /// <summary>
        /// Set on the GameObject of each active renderer in the gear, but only when a layer is
        /// passed in.
        /// </summary>
        private const string IGNORE_FOR_OUTLINE_TAG = "IgnoreForOutline";

        /// <summary>
        /// Read from the prefab asset, not the instance. It stays null when the entity has no
        /// visual gear component, the prefab fails to load, or the prefab lacks the behaviour, so
        /// callers check it for null.
        /// </summary>
        public VisualGearBehaviour VisualGearBehaviour { get; }

        /// <summary>
        /// Character transforms keyed by their name; used both to remap skinned bones and to look
        /// up the anchor bone.
        /// </summary>
        private readonly Dictionary<string, Transform> mBones;
        private readonly string mGearPathPrefix;
        private readonly int mCharacterTemplateId;

        /// <summary>
        /// Stays null whenever the constructor returns before instantiating, which is what lets
        /// Dispose skip such gear.
        /// </summary>
        private GameObject mTargetGameObject;
        private GameObject mPrefab;

        /// <summary>
        /// Resolved once for the type; NameToLayer gives -1 for an unknown layer name, which no
        /// GameObject layer can equal.
        /// </summary>
        private static readonly int sPickableLayer = LayerMask.NameToLayer("Pickable");

        public VisualGear(GameObject parent, Entity entity, Dictionary<string, Transform> bones, IResourceLoader resourceLoader, string gearPathPrefix, int characterTemplateId, Layer layer)
        {
            mBones = bones;
            mGearPathPrefix = gearPathPrefix;
            mCharacterTemplateId = characterTemplateId;

            // Get the equipped gear
            EquippedPrefabComponent equippedPrefabComponent;
            // Entities without the component, or not flagged as visual gear, yield an empty
            // VisualGear with no instance and a null behaviour.
            if (!entity.TryGetComponent(out equippedPrefabComponent) || !equippedPrefabComponent.IsVisualGear)
                return;

            // Get the path of the equipped gear
            var path = $"{mGearPathPrefix}/{equippedPrefabComponent.PrefabPath}";
            
            // Load gear
            mPrefab = resourceLoader.LoadResource<GameObject>(path);

            // Failed to load? We're done.
            if (mPrefab == null)
            {
                // The path joins prefix and prefab path with a slash, e.g. prefix "Gear" and
                // PrefabPath "Hats/Cap" give "Gear/Hats/Cap".
                Logger.Default.Error($"{nameof(VisualGear)}.{nameof(VisualGear)}(): Couldn't load prefab {path}");
                return;
            }

            VisualGearBehaviour = mPrefab.GetComponent<VisualGearBehaviour>();
            if (VisualGearBehaviour == null)
            {
                return;
            }

            // The clone starts unparented; each branch below decides where it is attached.
            var target = UnityEngine.Object.Instantiate(mPrefab);
            // Inactive children are included so disabled skinned parts are rebound too.
            var targetSkinnedMeshRenderers = target.GetComponentsInChildren<SkinnedMeshRenderer>(true);

            // Translate bones if the gear is skinned
            if (targetSkinnedMeshRenderers.Length > 0)
            {
                mTargetGameObject = target;
                // With worldPositionStays false the prefab's local offsets are kept relative to
                // the character root.
                mTargetGameObject.transform.SetParent(parent.transform, false);

                foreach (var skinnedMeshRenderer in targetSkinnedMeshRenderers)
                {
                    // The bones array has to be assigned back to the renderer for the remapping to
                    // take effect.
                    skinnedMeshRenderer.bones = TranslateBones(skinnedMeshRenderer.bones);
                }
            }
            else // The gear isn't skinned. We attach it to an anchor.
            {
                mTargetGameObject = target;

                if (!string.IsNullOrEmpty(VisualGearBehaviour.Anchor))
                {
                    // Renaming happens only in the anchored branch.
                    target.name = entity.ToString();

                    // Attach the gear to its anchor
                    Transform anchor;
                    if (mBones.TryGetValue(VisualGearBehaviour.Anchor, out anchor))
                    {
                        target.transform.SetParent(anchor, false);
                        // After parenting to the bone, renderers are moved again to the gear's own
                        // local anchor for this character.
                        MoveGearToLocalAnchor(target, path);
                    }
                    else
                    {
                        // The instance is still kept, layered and later disposed, just not
                        // attached to the character.
                        Logger.Default.Error($"{nameof(VisualGear)}.{nameof(VisualGear)}(): Couldn't find transform {VisualGearBehaviour.Anchor} for {path}");
                    }
                }
                else
                {
                    Logger.Default.Error($"{nameof(VisualGear)}.{nameof(VisualGear)}(): No anchor set in {nameof(EquippedPrefabComponent)} for {path} to attach to");
                }
            }
            // Set layer

            if (layer != null)
            {
                mTargetGameObject.SetLayerRecursive(layer.FirstLayerIndex);

                // Also apply IGNORE_FOR_OUTLINE_TAG
                mTargetGameObject.GetComponentsInChildren<Renderer>().Apply(r =>
                {
                    // GetComponentsInChildren without includeInactive skips inactive renderers, so
                    // they get no tag.
                    r.gameObject.tag = IGNORE_FOR_OUTLINE_TAG;
                });
            }

            // Disable standard gear
            DisableStandardGear(this.VisualGearBehaviour, parent);

            // Runs last, after layering, so the layer check sees the layers as they stand then.
            SetPickableLayerCollider(false);
        }

        /// <summary>
        /// Only colliders whose own GameObject is on the Pickable layer are touched; here it is
        /// only ever called with false.
        /// </summary>
        private void SetPickableLayerCollider(bool enabled)
        {
            foreach (var collider in mTargetGameObject.GetComponentsInChildren<Collider>())
            {
                if (collider.gameObject.layer == sPickableLayer)
                {
                    collider.enabled = enabled;
                }
            }
        }

        private void DisableStandardGear(VisualGearBehaviour visualGearBehaviour, GameObject parent)
        {
            if (visualGearBehaviour == null)
            {
                return;
            }

            // Only active transforms are collected, and gear already parented under the character
            // is among them. Matching is by substring, so "Hat" also hides "TopHat".
            var transforms = parent.GetComponentsInChildren<Transform>();
            foreach (var disabledStandardGearName in visualGearBehaviour.DisabledStandardGear)
            {
                foreach (var transform in transforms)
                {
                    if (transform.transform.name.Contains(disabledStandardGearName))
                    {
                        transform.gameObject.SetActive(false);
                    }
                }
            }
        }

        private void MoveGearToLocalAnchor(GameObject gearInstance, string prefabPath)
        {
            // A CharacterGearAnchor for the current character template wins; the first match is
            // used.
            foreach (var anchor in gearInstance.GetComponentsInChildren<CharacterGearAnchor>())
            {
                if (anchor.Character == mCharacterTemplateId)
                {
                    MoveRenderersToAnchor(gearInstance, anchor.transform);
                    return;
                }
            }

            // Falls back to a DefaultGearAnchor when no anchor for this character exists.
            var defaultGearAnchor = gearInstance.GetComponentInChildren<DefaultGearAnchor>();
            if (defaultGearAnchor != null)
            {
                MoveRenderersToAnchor(gearInstance, defaultGearAnchor.transform);
                return;
            }

            // With no anchor found, the renderers stay where the prefab placed them.
            Logger.Default.Error($"{nameof(VisualGear)}.{nameof(MoveGearToLocalAnchor)}(): There is no {nameof(CharacterGearAnchor)} or {nameof(DefaultGearAnchor)} for '{prefabPath}'");
        }

        private static void MoveRenderersToAnchor(GameObject gearInstance, Transform anchor)
        {
            foreach (var renderer in gearInstance.GetComponentsInChildren<Renderer>())
            {
                // Each renderer keeps its local position, rotation and scale but now relative to
                // the anchor.
                renderer.transform.SetParent(anchor, false);
            }
        }

        /// <summary>
        /// Output index i matches source index i, which the mesh's bone weights depend on. A name
        /// missing from the character leaves that slot null after logging.
        /// </summary>
        private Transform[] TranslateBones(Transform[] sourceBones)
        {
            // Create new array of transforms
            var transformArray = new Transform[sourceBones.Length];

            for (var i = 0; i < sourceBones.Length; i++)
            {
                Transform target;

                // Bone name
                var boneName = sourceBones[i].name;

                // Find translation
                if (mBones.TryGetValue(boneName, out target))
                {
                    // Set bone translation
                    transformArray[i] = target;
                }
                else
                {
                    // Couldn't find translation.
                    Logger.Default.Error($"{nameof(VisualGear)}.{nameof(TranslateBones)}(): Couldn't find bone for {boneName}");
                }
            }

            // Return array
            return transformArray;
        }

        public void Dispose()
        {
            if (mTargetGameObject != null)
            {
                // Detach gear
                mTargetGameObject.transform.SetParent(null);
                
                // Destroy materials
                var renderer = mTargetGameObject.GetComponentInChildren<Renderer>();
                // Only the first renderer in the hierarchy has its materials destroyed.
                if (renderer != null)
                {
                    foreach (var material in renderer.materials)
                    {
                        UnityEngine.Object.Destroy(material);
                    }
                }

                // Destroy target gear
                UnityEngine.Object.Destroy(mTargetGameObject);
                // Clearing the field makes a second Dispose do nothing, since Destroy itself is
                // deferred.
                mTargetGameObject = null;
            }
        }
    }
}
