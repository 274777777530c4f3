/*
 * Wraps one instantiated weapon GameObject on a character and moves it between the hand anchor and
 * the inactive anchors named by its WeaponDefinitionComponent. Construction disables
 * pickable-layer colliders, collects every "WA_" attachment child and shows only the standard
 * ones; UpdateMods then swaps attachments to match the mod entities. EquipToHand and
 * UnEquipFromHand reparent the object, set the equipped and visible flags, and push the equip or
 * unequip animator changes. Renderers are enabled only while both the weapon's own visibility and
 * the character visibility passed to UpdateCharacterVisibility are true.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    /// <summary>
    /// View for a single weapon instance; CharacterWeaponLoadout creates one per weapon entity and
    /// ends its life through Destroy.
    /// </summary>
    [IgnoreForCoverage]
    class CharacterWeapon
    {
        private readonly EquipAnimatorChangesComponent mEquipAnimatorChanges;
        private readonly BodyTypeComponent mBodyType;
        private readonly WeaponDefinitionComponent mWeaponDefinition;
        /// <summary>
        /// Starts false and changes only through UpdateCharacterVisibility, which EquipToHand and
        /// UnEquipFromHand call with the controller's current visibility.
        /// </summary>
        private bool mIsCharacterVisible;
        /// <summary>
        /// True from EquipToHand until the end of the next UnEquipFromHand; UpdateAnchoring reads
        /// it to decide whether the OnUnEquip animator changes apply.
        /// </summary>
        private bool mIsEquipped;
        /// <summary>
        /// LayerMask.NameToLayer gives -1 when no layer has this name, and then no collider
        /// matches.
        /// </summary>
        private static readonly int sPickableLayer = LayerMask.NameToLayer("Pickable");
        /// <summary>
        /// Every transform in the hierarchy whose name starts with "WA_", filled once in the
        /// constructor in GetComponentsInChildren order.
        /// </summary>
        private readonly List<Transform> mPotentialMods = new List<Transform>();
        /// <summary>
        /// Subset of mPotentialMods also matching the standard pattern; these attachments are
        /// active whenever no mod replaces them.
        /// </summary>
        private readonly HashSet<Transform> mStandardMods = new HashSet<Transform>();

        /// <summary>
        /// Both patterns ignore case. The second needs at least one character between "WA_" and
        /// "Standard" and is not anchored at the end, so "WA_Standard" is a potential mod but not a
        /// standard one, while "wa_ScopeStandardLong" is both.
        /// </summary>
        private static readonly Regex sWeaponAttachmentName = new Regex(@"^WA_",                RegexOptions.IgnoreCase);
        private static readonly Regex sStandardWeaponAttachmentName = new Regex(@"^WA_(.+)Standard", RegexOptions.IgnoreCase);

        public CharacterWeapon(GameObject gameObject, WeaponDefinitionComponent weaponDefinition, EquipAnimatorChangesComponent equipAnimatorChanges, BodyTypeComponent bodyType)
        {
            mWeaponDefinition = weaponDefinition;
            mEquipAnimatorChanges = equipAnimatorChanges;
            mBodyType = bodyType;
            GameObject            = gameObject;
            // Pickable-layer colliders are switched off for the carried instance before mods are
            // gathered.
            SetPickableLayerCollider(false);

            // Overwrites the field's initial true, since field initializers run before this
            // constructor body.
            ShouldLeftHandBePinned = weaponDefinition.ShouldLeftHandBePinned;

            // Gathering must come first, because ResetVisualMods only works on the collected
            // lists.
            GatherMods(gameObject);
            ResetVisualMods();
        }

        private void GatherMods(GameObject gameObject)
        {
            // GetComponentsInChildren includes the root transform, so the root's own name is
            // tested too.
            foreach (var attachment in gameObject.GetComponentsInChildren<Transform>())
            {
                if (sWeaponAttachmentName.IsMatch(attachment.name))
                {
                    mPotentialMods.Add(attachment);
                    if (sStandardWeaponAttachmentName.IsMatch(attachment.name))
                    {
                        mStandardMods.Add(attachment);
                    }
                }
            }
        }

        private void SetPickableLayerCollider(bool enabled)
        {
            // Without includeInactive, colliders under inactive GameObjects are not returned and
            // keep their enabled state.
            foreach (var colldr in GameObject.GetComponentsInChildren<Collider>())
            {
                if (colldr.gameObject.layer == sPickableLayer)
                {
                    colldr.enabled = enabled;
                }
            }
        }

        public GameObject GameObject { get; }

        public  bool ShouldLeftHandBePinned = true;
        /// <summary>
        /// The weapon's own visibility: reset to true by EquipToHand and set to false when
        /// unequipping leaves the object without a parent.
        /// </summary>
        private bool mIsVisible             = true;

        /// <summary>
        /// Starts from the standard set, then for each mod entity with a WeaponModComponent hides
        /// every attachment whose name contains the mod's category and shows every one whose name
        /// contains its object name, both case-insensitive. Example: with WA_ScopeStandard and
        /// WA_ScopeRed and a mod of category "Scope" named "ScopeRed", both are hidden by the
        /// category test and WA_ScopeRed is shown again. Mods apply in array order, so a later mod
        /// with the same category hides what an earlier one showed.
        /// </summary>
        public void UpdateMods(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity[] mods)
        {
            ResetVisualMods();

            foreach (var mod in mods)
            {
                if (mod.TryGetComponent<WeaponModComponent>(out var weaponMod))
                {
                    var wasFound = false;
                    foreach (var attachment in mPotentialMods)
                    {
                        // The category test runs before the name test on the same attachment, so
                        // an attachment matching both ends up active.
                        if (attachment.name.IndexOf(weaponMod.GameObjectCategory, 0, StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            attachment.gameObject.SetActive(false);
                        }
                        if (attachment.name.IndexOf(weaponMod.GameObjectName, 0, StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            attachment.gameObject.SetActive(true);
                            wasFound = true;
                        }
                    }

                    // Reached when no attachment name contains the object name; the attachments
                    // hidden by the category test then stay hidden unless a later mod shows one.
                    if (!wasFound)
                    {
                        Core.Compatibility.Logging.Logger.Default.Error($"{nameof(UpdateMods)}: {GameObject}: '{mod}' '{weaponMod.GameObjectName}' not found in gameobject");
                    }
                }
                else
                {
                    // Entities without a WeaponModComponent change nothing and are only logged.
                    Core.Compatibility.Logging.Logger.Default.Error($"{nameof(UpdateMods)}: {GameObject}: '{mod}' has no {nameof(WeaponModComponent)}");
                }
            }
        }

        /// <summary>
        /// Restores the default look regardless of earlier UpdateMods calls: standard attachments
        /// active, every other "WA_" child inactive.
        /// </summary>
        private void ResetVisualMods()
        {
            foreach (var attachment in mPotentialMods)
            {
                var isStandard = mStandardMods.Contains(attachment);
                attachment.gameObject.SetActive(isStandard);
            }
        }

        public void EquipToHand(IUnityEntityController unityEntityController)
        {
            // Setting mIsVisible before UpdateCharacterVisibility makes the renderers follow only
            // the character's visibility while the weapon is in hand.
            mIsEquipped = true;
            mIsVisible  = true;
            UpdateCharacterVisibility(unityEntityController.Visible);
            
            if (GameObject == null)
            {
                Debug.LogError($"{nameof(CharacterWeapon)} | {nameof(EquipToHand)}: mGameObject is null");
                return;
            }
            // EquipAnchor is a path resolved through the controller's anchors; the weapon is
            // reparented there and its local scale forced back to one.
            string path = mWeaponDefinition.EquipAnchor;

            GameObject.AttachToParent(unityEntityController.Anchors.Get(path));

            GameObject.transform.localScale = Vector3.one;
            unityEntityController.Components.Update();

            // Recoil settings are pushed for every weapon type except the one with this value.
            if (mWeaponDefinition != null && mWeaponDefinition.WeaponType != 2818050)
            {
                unityEntityController.SetRecoilSettings(mWeaponDefinition.RecoilSettingId);
            }
           
            // Without an EquipAnimatorChangesComponent the animator is left untouched.
            if (mEquipAnimatorChanges != null)
            {
                this.ApplyAnimatorChanges(unityEntityController, changes => changes.OnEquip);
            }
        }

        /// <summary>
        /// Reanchoring happens only when the weapon was in hand or has no parent, so a weapon
        /// already on an inactive anchor stays where it is. newWeaponView is the weapon taking the
        /// hand and is passed on so an anchor it occupies still counts as usable. Afterwards the
        /// weapon is visible exactly when it has a parent.
        /// </summary>
        public void UnEquipFromHand(IUnityEntityController unityEntityController, CharacterWeapon newWeaponView = null)
        {
            UpdateCharacterVisibility(unityEntityController.Visible);

            if (GameObject == null)
            {
                Debug.LogError($"{nameof(CharacterWeapon)} | {nameof(UnEquipFromHand)}: mGameObject is null");
                return;
            }

            if (mIsEquipped || GameObject.transform.parent == null)
            {
                this.UpdateAnchoring(unityEntityController, newWeaponView);
            }


            // Read after UpdateAnchoring, which may have unparented the object.
            var isParented = GameObject.transform.parent != null;

            if (this.mIsVisible != isParented)
            {
                // Only reapplied when the value changes, avoiding a renderer pass when visibility
                // already matches.
                this.mIsVisible = isParented;
                UpdateCharacterVisibility(unityEntityController.Visible);
            }

            // Cleared last because UpdateAnchoring above still needs the old value to decide on
            // the OnUnEquip changes.
            mIsEquipped = false;
        }

        /// <summary>
        /// Tries InactiveWeaponAnchors in listed order and attaches to the first anchor that has no
        /// children or that holds newWeaponView. Example: with anchors [Back, Hip], where Back
        /// holds another weapon and Hip is empty, the weapon goes to Hip; if Back holds
        /// newWeaponView it goes to Back. When no anchor qualifies the weapon is unparented and
        /// hidden.
        /// </summary>
        private void UpdateAnchoring(IUnityEntityController unityEntityController, CharacterWeapon newWeaponView = null)
        {
            var foundEmpty = false;
            
            
            foreach (string path in mWeaponDefinition.InactiveWeaponAnchors)
            {
                var anchor = unityEntityController.Anchors.Get(path);

                // If we're switching from a newWeaponView that uses the same anchor - we need to stay anchored, so update the anchoring.
                var stayAnchored = newWeaponView != null && newWeaponView.GameObject.transform.parent == anchor;

                
                if (anchor.childCount == 0 || stayAnchored)
                {
                    GameObject.AttachToParent(anchor);
                    foundEmpty = true;
                    break;
                }
            }
            
            if (!foundEmpty)
            {
                // Parent to null if no anchor was found.
                GameObject.transform.SetParent(null, false);
                // UnEquipFromHand then sees the null parent and keeps mIsVisible false.
                mIsVisible = false;
                UpdateVisibility();
            }

            GameObject.transform.localScale = Vector3.one;
            unityEntityController.Components.Update();

            // The OnUnEquip changes only undo an equip that actually happened.
            if (this.mIsEquipped)
            {
                if (this.mEquipAnimatorChanges != null)
                {
                    this.ApplyAnimatorChanges(unityEntityController, changes => changes.OnUnEquip);
                }
            }
        }

        
        /// <summary>
        /// Passes the selected change list, OnEquip or OnUnEquip, to the controller's animator;
        /// every caller checks mEquipAnimatorChanges for null first.
        /// </summary>
        private void ApplyAnimatorChanges(
            IUnityEntityController unityCharacterController, Func<EquipAnimatorChangesComponent, IEnumerable<IAnimatorChange>> gatherChanges)
        {
            unityCharacterController.AnimatorController.ApplyChanges(gatherChanges(mEquipAnimatorChanges));
        }
        
        public void UpdateCharacterVisibility(bool isCharacterVisible)
        {
            mIsCharacterVisible = isCharacterVisible;
            
            UpdateVisibility();
        }
        private void UpdateVisibility()
        {
            // Example: in hand on a visible character both flags are true and renderers are on; an
            // unparented weapon or a hidden character turns all of them off.
            var shouldBeVisible = mIsVisible && mIsCharacterVisible;

            if (GameObject != null)
            {
                // includeInactive true also reaches renderers under hidden attachments; their
                // inactive GameObjects still keep them from drawing.
                var renderers = GameObject.GetComponentsInChildren<Renderer>(true);
                renderers?.Apply(r =>
                {
                    if (r != null)
                    {
                        r.enabled = shouldBeVisible;
                    }
                });
            }
        }

        /// <summary>
        /// Detaches the instance, destroys the materials of the first renderer found under it, then
        /// destroys the GameObject itself.
        /// </summary>
        public void Destroy()
        {
            GameObject.transform.SetParent(null);

            Renderer rendererInfo = GameObject.GetComponentInChildren<Renderer>();

            if (rendererInfo != null)
            {
                foreach (Material material in rendererInfo.materials)
                {
                    UnityEngine.Object.Destroy(material);
                }
            }

            UnityEngine.Object.Destroy(GameObject);
        }

        /// <summary>
        /// Reverts the equip animator changes without moving the weapon or touching mIsEquipped;
        /// ReenableOverrides applies them again.
        /// </summary>
        public void DisableOverrides(IUnityEntityController unityEntityController)
        {
            if (mEquipAnimatorChanges != null)
            {
                this.ApplyAnimatorChanges(unityEntityController, changes => changes.OnUnEquip);
            }
        }

        public void ReenableOverrides(IUnityEntityController unityEntityController)
        {
            if (mEquipAnimatorChanges != null)
            {
                this.ApplyAnimatorChanges(unityEntityController, changes => changes.OnEquip);
            }
        }
    }
}
