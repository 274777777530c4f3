/*
 * Keeps one CharacterWeapon view per weapon entity of a character, creating each from its
 * EquippedPrefabComponent prefab on first use and destroying views whose weapons disappear.
 * PrepareWeapons syncs that set and parks weapons on inactive anchors; SelectCurrentWeaponInHand
 * picks the hand weapon, parks every view and lets UpdateHandWeapon move the chosen one into the
 * hand. Whether a weapon sits in hand is the AND of three flags, and mWeaponEquipped caches the
 * last applied result so repeated calls with unchanged flags do nothing. Hand changes are mirrored
 * into the HandPinManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    /// <summary>
    /// Disposing destroys every weapon GameObject this loadout instantiated.
    /// </summary>
    [IgnoreForCoverage]
    public class CharacterWeaponLoadout : IDisposable
    {
        /// <summary>
        /// An entity appears here only after LoadWeaponPrefab built its view, so entities without a
        /// usable prefab never enter it.
        /// </summary>
        private readonly Dictionary<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, CharacterWeapon> mWeapons = new Dictionary<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity, CharacterWeapon>();
        /// <summary>
        /// Shared empty result for weapons without a SlotsComponent, so no array is allocated per
        /// call.
        /// </summary>
        private static readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity[] sNoMods = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity[0];
        
        /// <summary>
        /// Set by AllowWeaponInHand without calling UpdateHandWeapon, so a change only takes effect
        /// at the next flag change or weapon selection.
        /// </summary>
        private bool mIsWeaponAllowedInHand                              = true;
        private const string IGNORE_FOR_OUTLINE_TAG = "IgnoreForOutline";
        private readonly IUnityEntityController mUnityCharacterController;
        private readonly BodyTypeComponent      mBodyType;

        /// <summary>
        /// Requested hand state from VisuallyUnEquipWeapon and VisuallyReEquipWeapon; starts true.
        /// </summary>
        private bool mWeaponShouldBeEquipped;
        /// <summary>
        /// Last hand state applied by UpdateHandWeapon, compared against the new combined flag to
        /// skip redundant work.
        /// </summary>
        private bool mWeaponEquipped;

        public bool  AllowedToEquipWeapon { get; private set; }
        internal IHandPinManager HandPinManager { get; }

        public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity CurrentWeaponInHand { get; private set; }
        
        /// <summary>
        /// Optional layer every loaded weapon hierarchy is moved to.
        /// </summary>
        private readonly Layer mLayer;
        /// <summary>
        /// True only when a gameworld instance was passed and its level is the world map.
        /// </summary>
        private bool mIsWorldMap;

        public CharacterWeaponLoadout(IUnityEntityController unityCharacterController, bool isPlayerAgent,
            BodyTypeComponent bodyType, Layer layer = null, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworldInstance = null)
        {
            mLayer                 = layer;
            mUnityCharacterController = unityCharacterController;
            AllowedToEquipWeapon      = true;
            mBodyType                 = bodyType;
            if (gameworldInstance != null && gameworldInstance.LevelInformations.IsWorldMap)
            {
                mIsWorldMap = true;
            }

            HandPinManager = new HandPinManager(unityCharacterController, bodyType);
            mWeaponShouldBeEquipped = true;
        }

        /// <summary>
        /// Builds a loadout for another controller from an existing one: fresh prefab instances for
        /// every weapon the other loadout holds a view for, and the same hand weapon selected with
        /// an empty callback. No gameworld instance is passed, so the copy never counts as on the
        /// world map.
        /// </summary>
        public CharacterWeaponLoadout(CharacterWeaponLoadout other, IUnityEntityController unityEntityController, Layer layer = null)
        : this(unityEntityController, other.mWeaponShouldBeEquipped, other.mBodyType, layer)
        {
            PrepareWeapons(other.mWeapons.Keys);
            SelectCurrentWeaponInHand(other.CurrentWeaponInHand, () => { });
        }

        /// <summary>
        /// Mods are recomputed only when the weapon already has a view; the controller's anchors
        /// are refreshed either way.
        /// </summary>
        public void UpdateMods(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity weapon)
        {
            if (mWeapons.TryGetValue(weapon, out var weaponView))
            {
                weaponView.UpdateMods(GetWeaponMods(weapon));
            }

            mUnityCharacterController.Anchors.Update();
        }
        
        /// <summary>
        /// Collects the items of all slots that are inventory modifications, in slot order.
        /// </summary>
        private Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity[] GetWeaponMods(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity weapon)
        {
            if (weapon.TryGetComponent<SlotsComponent>(out var slotsComponent))
            {
                return slotsComponent.Slots.SelectMany(s => s.Value.Items)
                                     .Where(i =>    i.IsInventoryItemOfType(InventoryItemType.Modification))
                                     .ToArray();
            }

            return sNoMods;
        }

        /// <summary>
        /// Brings the views in line with the given set. Example: views exist for A and B and the
        /// set is {B, C}; C is loaded and parked, A's view is destroyed and removed, and B is
        /// re-anchored only if its GameObject has no parent. Duplicates in the input collapse in
        /// the HashSet. The in-hand view is passed to each parked weapon so an anchor holding it
        /// still counts as usable.
        /// </summary>
        public void PrepareWeapons(IEnumerable<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity> weapons)
        {
            var weaponEntities = new HashSet<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity>(weapons);
            
            // Add new weapons
            var newWeapons = new HashSet<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity>(weaponEntities);
            // Entities without a loadable prefab stay in newWeapons but get no view.
            newWeapons.ExceptWith(mWeapons.Keys);

            foreach (var weapon in newWeapons)
            {
                var weaponView =  LoadWeaponPrefab(weapon);
                
                if (weaponView != null)
                {
                    CharacterWeapon currentWeaponView = null;
                    if (CurrentWeaponInHand != null)
                    {
                        mWeapons.TryGetValue(CurrentWeaponInHand, out currentWeaponView);
                    }

                    weaponView.UnEquipFromHand(mUnityCharacterController, currentWeaponView);
                }
            }

            // Remove all weapons that isn't in use anymore.
            foreach (var removed in mWeapons.Where(m => !weaponEntities.Contains(m.Key)).ToArray())
            {
                removed.Value.Destroy();
                mWeapons.Remove(removed.Key);
            }

            // Unequip weapons that should be unequiped - we don't do anything if anchors are ok!
            var shouldBeUnequipped  = new HashSet<Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity>(weaponEntities);
            // Only weapons that already had a view before this call remain.
            shouldBeUnequipped.ExceptWith(newWeapons);
            
            // Find weapons that are currently parented:
            var wronglyParentedWeapons = shouldBeUnequipped.Where(e =>
                                                              mWeapons.ContainsKey(e) &&
                                                              mWeapons[e].GameObject.transform.parent != null)
                                                          .ToList();
            
            // Parented weapons, in hand or on an anchor, are left alone; only unparented ones are
            // reattached below.
            shouldBeUnequipped.ExceptWith(wronglyParentedWeapons);
            
            foreach (var removed in shouldBeUnequipped)
            {
                // These entities are already in mWeapons, so this returns the existing view rather
                // than instantiating again.
                var weaponView =  LoadWeaponPrefab(removed);
                
                if (weaponView != null)
                {
                    CharacterWeapon currentWeaponView = null;
                    if (CurrentWeaponInHand != null)
                    {
                        mWeapons.TryGetValue(CurrentWeaponInHand, out currentWeaponView);
                    }

                    weaponView.UnEquipFromHand(mUnityCharacterController, currentWeaponView);
                }
            }
        }

        public void UpdateCharacterVisiblity(bool isCharacterVisible)
        {
            foreach (var view in mWeapons.Values)
            {
                view.UpdateCharacterVisibility(isCharacterVisible);
            }
        }

        /// <summary>
        /// Returns the cached view, or null when the entity has no EquippedPrefabComponent or an
        /// empty prefab path. Otherwise it instantiates the prefab, prepares physics and colliders,
        /// wraps it in a CharacterWeapon, applies the entity's mods and registers the view before
        /// returning it.
        /// </summary>
        private CharacterWeapon LoadWeaponPrefab(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity weapon)
        {
            if (mWeapons.TryGetValue(weapon, out var loadedWeapon))
            {
                return loadedWeapon;
            }

            if (!weapon.TryGetComponent<EquippedPrefabComponent>(out var prefabComponent))
            {
                return null;
            }

            string weaponprefabPath = prefabComponent.PrefabPath;

            if (string.IsNullOrEmpty(weaponprefabPath))
            {
                return null;
            }

            var weaponprefab = new LocalResourceLoader().LoadResource<GameObject>(weaponprefabPath);
            var localWeaponprefab = UnityEngine.Object.Instantiate(weaponprefab);

            // Rigidbodies carrying a ConfigurableJoint are left non-kinematic.
            foreach (var r in localWeaponprefab.GetComponentsInChildren<Rigidbody>())
            {
                // Setting rigidbody to be kinematic in order to avoid ‘mesh collider can not collide or join’ error
                if (r.GetComponent<ConfigurableJoint>() == null)
                {
                    r.isKinematic = true;
                }
            }

            foreach (var c in localWeaponprefab.GetComponentsInChildren<Collider>())
            {
                // Same filter the CharacterWeapon constructor applies, with the index taken from
                // Layer.Pickable instead of a layer-name lookup.
                if (c.gameObject.layer == Layer.Pickable.FirstLayerIndex)
                    c.enabled = false;
            }

            var weaponView = new CharacterWeapon(
                localWeaponprefab, 
                weapon.GetComponent<WeaponDefinitionComponent>(), 
                weapon.GetComponent<EquipAnimatorChangesComponent>(), 
                mBodyType);

            // Runs right after construction, which already reset the attachments to the standard
            // set.
            weaponView.UpdateMods(GetWeaponMods(weapon));

            // The TryGetValue at the top guarantees the key is absent, so Add does not throw on a
            // duplicate.
            mWeapons.Add(weapon, weaponView);

            // The layer change comes after the view is built, so the constructor's
            // pickable-collider check saw the prefab's original layers.
            if (mLayer != null)
            {
                localWeaponprefab.SetLayerRecursive(mLayer.FirstLayerIndex);
                localWeaponprefab.GetComponentsInChildren<Renderer>(true).Apply(r => r.gameObject.tag = IGNORE_FOR_OUTLINE_TAG);
            }

            return weaponView;
        }

        public void VisuallyUnEquipWeapon()
        {
            mWeaponShouldBeEquipped = false;
            UpdateHandWeapon();
        }

        public void VisuallyReEquipWeapon()
        {
            // On the world map the request stays false, so re-equipping there keeps the hand
            // empty.
            mWeaponShouldBeEquipped = mIsWorldMap == false;
            UpdateHandWeapon();
        }
        
        public void AllowWeaponInHand(bool isAllowed)
        {
            mIsWeaponAllowedInHand = isAllowed;
        }

        /// <summary>
        /// Example: with the request, AllowedToEquipWeapon and the in-hand permission all true
        /// while mWeaponEquipped is false, the current view goes into the hand and becomes the
        /// pinned item; any flag turning false later parks it and clears the pin.
        /// </summary>
        private void UpdateHandWeapon()
        {
            
            var updatedShouldBeEquipped =
                mWeaponShouldBeEquipped &&
                AllowedToEquipWeapon    &&
                mIsWeaponAllowedInHand;
            
            if (updatedShouldBeEquipped == mWeaponEquipped)
            {
                return;
            }

            // Stored before the view lookup, so with no current weapon or no view the new state is
            // still recorded and the next call with the same flags returns early.
            mWeaponEquipped = updatedShouldBeEquipped;
            
            if (CurrentWeaponInHand != null && mWeapons.TryGetValue(CurrentWeaponInHand, out var weaponView))
            {
                if (updatedShouldBeEquipped)
                {
                    weaponView.EquipToHand(mUnityCharacterController);
                
                    HandPinManager.SetCurrentEquippedItem(weaponView);
                }
                else
                {
                    // No newWeaponView is passed, so only empty anchors are candidates.
                    weaponView.UnEquipFromHand(mUnityCharacterController);
                    HandPinManager.SetCurrentEquippedItem(null);
                }
            }
        }

        /// <summary>
        /// Selecting the non-null weapon already in hand only runs the callback; selecting null
        /// when nothing is in hand still takes the full path. Otherwise every view is parked with
        /// the new view passed along, the pin is cleared, and mWeaponEquipped is reset so
        /// UpdateHandWeapon re-equips the new weapon if the flags allow. The callback runs exactly
        /// once on either path.
        /// </summary>
        public void SelectCurrentWeaponInHand(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity weapon, Action callback)
        {
            if (CurrentWeaponInHand != null && CurrentWeaponInHand == weapon)
            {
                callback.Invoke();
                return;
            }
            
            CurrentWeaponInHand = weapon;
            
            CharacterWeapon currentWeapon = null;
            if (CurrentWeaponInHand != null)
            {
                // A weapon without a view leaves currentWeapon null, so parking treats it as
                // having no new weapon.
                mWeapons.TryGetValue(CurrentWeaponInHand, out currentWeapon);
            }
            
            foreach (var weaponView in mWeapons)
            {
                weaponView.Value.UnEquipFromHand(mUnityCharacterController, currentWeapon);
                HandPinManager.SetCurrentEquippedItem(null);
            }

            // Forcing false makes UpdateHandWeapon see a change whenever the combined flag is
            // true.
            mWeaponEquipped = false;
            
            UpdateHandWeapon();
            
            // Refreshed once, after all views have moved.
            mUnityCharacterController.Anchors.Update();
            
            callback.Invoke();
        }

        /// <summary>
        /// Removes the hand weapon's animator changes and hand pin without moving it or changing
        /// mWeaponEquipped; ReenableOverrides restores both.
        /// </summary>
        public void DisableOverrides()
        {
            if (CurrentWeaponInHand != null && mWeapons.TryGetValue(CurrentWeaponInHand, out var weaponView))
            {
                weaponView.DisableOverrides(mUnityCharacterController);
                HandPinManager.SetCurrentEquippedItem(null);
            }
        }

        public void ReenableOverrides()
        {
            if (CurrentWeaponInHand != null && mWeapons.TryGetValue(CurrentWeaponInHand, out var weaponView))
            {
                weaponView.ReenableOverrides(mUnityCharacterController);
                HandPinManager.SetCurrentEquippedItem(weaponView);
            }
        }

        /// <summary>
        /// Unlike AllowWeaponInHand, this reapplies the hand state immediately.
        /// </summary>
        public void AllowEquippedWeapon(bool allow)
        {
            AllowedToEquipWeapon = allow;
            UpdateHandWeapon();
        }
        
        /// <summary>
        /// ToList iterates a copy of the entries while each view destroys its GameObject.
        /// </summary>
        public void Dispose()
        {
            foreach (var view in mWeapons.ToList())
            {
                view.Value.Destroy();
            }
        }
    }
}
