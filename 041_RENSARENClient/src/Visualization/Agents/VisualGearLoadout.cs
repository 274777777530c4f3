/*
 * Keeps the set of visual gear worn by one character, one VisualGear per equipment entity. Equip
 * builds gear for a new entity, and UnEquip disposes it and reactivates standard gear that no
 * remaining gear still hides. After either change, tag restrictions on the character are refreshed
 * from all active VisualGearBehaviour tags, then the optional callback runs. The bone lookup is
 * taken once from the controller and handed to every VisualGear, and the copy constructor
 * re-equips the same entities on another controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Gear;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Entity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Visualization.Agents
{
    public class VisualGearLoadout : IDisposable
    {
        private readonly IUnityEntityController mUnityCharacterController;
        private readonly IResourceLoader mResourceLoader;
        private readonly string mGearPathPrefix;
        private readonly int mCharacterTemplateId;
        private readonly int mBodyTypeId;
        private readonly Action mUpdateCallback;
        private readonly Layer mLayer;

        /// <summary>
        /// The initializer is overwritten in the constructor by the controller's lookup, and that
        /// one dictionary is shared by all gear.
        /// </summary>
        private readonly Dictionary<string, Transform> mBones = new Dictionary<string, Transform>();
        /// <summary>
        /// Keyed by entity, so lookups depend on Entity equality.
        /// </summary>
        private readonly Dictionary<Entity, VisualGear> mCurrentlyEquipped = new Dictionary<Entity, VisualGear>();

        public VisualGearLoadout(IUnityEntityController unityCharacterController, IResourceLoader resourceLoader, string gearPathPrefix, int characterTemplateId, int bodyTypeId, Action updateCallback, Layer layer = null)
        {
            mUnityCharacterController = unityCharacterController;
            mResourceLoader = resourceLoader;
            mGearPathPrefix = gearPathPrefix;
            mCharacterTemplateId = characterTemplateId;
            mBodyTypeId = bodyTypeId;
            mUpdateCallback = updateCallback;
            mLayer = layer;
            mBones = unityCharacterController.GetTransformLookup();
        }

        /// <summary>
        /// Resource loader, path prefix, template, body type and callback come from other; layer
        /// does not and defaults to null. Each entity is loaded and instantiated again, and other
        /// is left unchanged.
        /// </summary>
        public VisualGearLoadout(VisualGearLoadout other, IUnityEntityController unityEntityController, Layer layer = null)
            : this(unityEntityController, other.mResourceLoader, other.mGearPathPrefix, other.mCharacterTemplateId, other.mBodyTypeId, other.mUpdateCallback, layer)
        {
            foreach (var visualGear in other.mCurrentlyEquipped)
            {
                Equip(visualGear.Key);
            }
        }

        public void Equip(Entity entity)
        {
            // Equipping an entity twice does nothing and does not invoke the callback.
            if (mCurrentlyEquipped.ContainsKey(entity))
            {
                return;
            }
            else
            {
                // The entry is stored even if the VisualGear ended up showing nothing, so UnEquip
                // handles it the same way.
                mCurrentlyEquipped[entity] = new VisualGear(mUnityCharacterController.GameObject, entity, mBones, mResourceLoader, mGearPathPrefix, mCharacterTemplateId, mLayer);
                CallUpate();
            }
        }
        private void CallUpate()
        {
            // Tags are refreshed before the callback, so the callback sees current restrictions.
            UpdateGearTags();

            mUpdateCallback?.Invoke();
        }

        private void UpdateGearTags()
        {
            // Inactive restrictions are included so hidden parts still get current tags.
            VisualGearTagRestriction[] visualGearTagRestrictions = mUnityCharacterController.GameObject.GetComponentsInChildren<VisualGearTagRestriction>(includeInactive: true);
            if (visualGearTagRestrictions.Length > 0)
            {
                // Only active behaviours under the character count, duplicates collapse in the
                // set, and gear left unattached for lack of an anchor contributes no tags.
                HashSet<string> tags = new HashSet<string>(mUnityCharacterController.GameObject.GetComponentsInChildren<VisualGearBehaviour>().SelectMany((VisualGearBehaviour t) => t.Tags));
                foreach (VisualGearTagRestriction visualGearTagRestriction in visualGearTagRestrictions)
                {
                    visualGearTagRestriction.UpdateTags(tags);
                }
            }
        }

        public void UnEquip(Entity entity)
        {
            VisualGear visualGear;
            // Unknown entities are ignored.
            if (mCurrentlyEquipped.TryGetValue(entity, out visualGear))
            {
                // Store all standard gear that this visual gear would have disabled
                List<string> affectedStandardGear = visualGear.VisualGearBehaviour == null
                    ? new List<string>()
                    : visualGear.VisualGearBehaviour.DisabledStandardGear.ToList();

                // Remove visual gear from character
                visualGear.Dispose();

                // Dispose has already detached the gear, so the tag refresh below no longer sees
                // it even though Destroy is deferred.
                mCurrentlyEquipped.Remove(entity);

                CallUpate();

                // Re-enable standard gear that has no conflicts with other remaining visual gear
                EnableStandardGearOfUnEquippedGear(affectedStandardGear);
            }
        }

        /// <summary>
        /// Removes all names of visual gears found in the currently equipped items.
        /// Otherwise toggles their state to active for everyone else.
        /// </summary>
        private void EnableStandardGearOfUnEquippedGear(List<string> affectedStandardGear)
        {
            // Inactive transforms are included because the standard gear to restore is currently
            // inactive.
            Transform[] transforms = mUnityCharacterController.GameObject.GetComponentsInChildren<Transform>(true);

            // For each visual gear that is still worn, remove all standard gears that should be disabled from the affected standard gear list
            foreach (KeyValuePair<Entity, VisualGear> pair in mCurrentlyEquipped)
            {
                // Continue if the visual gear has no VisualGearBehaviour
                if (pair.Value.VisualGearBehaviour == null)
                {
                    continue;
                }

                foreach (var toDisableGear in pair.Value.VisualGearBehaviour.DisabledStandardGear)
                {
                    if (affectedStandardGear.Contains(toDisableGear))
                    {
                        // Example: unequipped gear hid "Hair" and "Hat", remaining gear hides
                        // "Hat", so only "Hair" is reactivated.
                        affectedStandardGear.Remove(toDisableGear);
                    }
                }
            }

            // Reactivate all game objects that are in the affected standard gear list
            foreach (var transform in transforms)
            {
                foreach (var remainingAffectedStandardGearName in affectedStandardGear)
                {
                    if (transform.transform.name.Contains(remainingAffectedStandardGearName))
                    {
                        // Substring match as in DisableStandardGear, so any object under the
                        // character whose name contains the entry is reactivated.
                        transform.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void Dispose()
        {
            // Each gear is disposed, but the dictionary is not cleared and standard gear is not
            // reactivated.
            foreach (var kvp in mCurrentlyEquipped)
            {
                kvp.Value.Dispose();
            }
        }
    }
}
