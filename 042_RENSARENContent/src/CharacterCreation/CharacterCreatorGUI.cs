/*
 * Runs an on-screen editor that builds a character mesh and an optional weapon from items in
 * ItemRepository. Start fills one item list per slot. Each slot button steps that slot's index
 * through its list and records the chosen item name. OnGUI then rebuilds the character or the
 * weapon at most once per call, driven by flags that ToggleItem sets. All of this shares two
 * 17-entry arrays indexed by Slots, and only the skin button is shown until "Initialize Combine"
 * has been pressed once.
 */
using RENSAREN.Content.CharacterCreation.Gear;
using RENSAREN.Core.Compability.DataDriven;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.Core.Compability.TextureCombinationConfig;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.CharacterCreation;
using RENSAREN.UnityCommons.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Utilities;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace RENSAREN.Content.CharacterCreation
{
    internal class CharacterCreatorGUI : MainBehaviour
    {
        /// <summary>
        /// Key into RegionRepository for the UV template that both the character and weapon texture
        /// specifications use.
        /// </summary>
        private const string UV_REGION = "HumanMale";

        /// <summary>
        /// Prefab loaded by HumanMesh; each character rebuild instantiates it again, so HumanMesh
        /// must have run in Start before any rebuild.
        /// </summary>
        private UnityEngine.GameObject mBase;

        private CharacterEditorCameraBehaviour mCameraBehaviour;

        /// <summary>
        /// Current combined character, replaced on every rebuild; the weapon stays null while no
        /// weapon is chosen, which also hides the attachment buttons.
        /// </summary>
        private IAttachable mTargetCharacter;
        private IAttachable mTargetWeapon;

        /// <summary>
        /// Item name per slot, indexed by (int)Slots; null means the slot is empty and is skipped
        /// when combining.
        /// </summary>
        private string[] mCurrentCharacterConfiguration;
        /// <summary>
        /// Position of the current item in that slot's list; starting at -1 makes the first toggle
        /// select index 0.
        /// </summary>
        private int[] mCurrentCharacterConfigurationIDs;

        /// <summary>
        /// Built once in Start; every list except mSkinItems ends with a null-named entry, so
        /// cycling can reach "nothing equipped".
        /// </summary>
        private List<IVisualItem> mSkinItems;
        private List<IVisualItem> mFaceItems;
        private List<IVisualItem> mTattooItems;
        private List<IVisualItem> mShirtItems;
        private List<IVisualItem> mNecklaceItems;
        private List<IVisualItem> mAugArmLeftItems;
        private List<IVisualItem> mAugArmRightItems;
        private List<IVisualItem> mAugLegLeftItems;
        private List<IVisualItem> mAugLegRightItems;
        private List<IVisualItem> mWeaponItems;
        private List<IVisualItem> mWeaponAttachmentsMuzzleItems;
        private List<IVisualItem> mWeaponAttachmentsScopeItems;
        private List<IVisualItem> mWeaponAttachmentsUnderbarrelItems;
        private List<IVisualItem> mGearFaceItems;
        private List<IVisualItem> mGearJacketItems;
        private List<IVisualItem> mGearBodyItems;
        private List<IVisualItem> mGearLegsItems;


        private bool mIsEditor;

        /// <summary>
        /// The numeric order matters: ToggleItem routes indices 0–8 to the character, 9–12 to the
        /// weapon and 13 upward to the character, and UpdateVisualItemConfiguration loops over
        /// every index below Weapon.
        /// </summary>
        private enum Slots : int
        {
            Body,
            Face,
            Tattoo,
            Shirt,
            Necklace,       
            AugArmRight,
            AugArmLeft,
            AugLegRight,
            AugLegLeft,
            Weapon,
            WeaponAttachmentScope,
            WeaponAttachmentMuzzle,
            WeaponAttachmentUnderbarrel,
            GearFace,
            GearJacket,
            GearBody,
            GearLegs
        }


        private void Start()
        {
            mIsEditor = Application.isEditor;

            // Both arrays have one entry per Slots member (17) and must grow with the enum.
            mCurrentCharacterConfiguration = new string[17];
            mCurrentCharacterConfigurationIDs = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

            // No empty entry is added here, so once Body has been toggled it always holds a skin
            // name.
            mSkinItems = UpdateList("human_01", false, null);
            mFaceItems = UpdateList("face_0", true, null);
            mTattooItems = UpdateList("tattoo", true, null);
            mShirtItems = UpdateList("shirt", true, null);
            mNecklaceItems = UpdateList("necklace", true, null);
            mAugArmRightItems = UpdateList("cyber_01_armright", true, null);
            mAugArmLeftItems = UpdateList("cyber_01_armleft", true, null);
            mAugLegRightItems = UpdateList("cyber_01_legright", true, null);
            mAugLegLeftItems = UpdateList("cyber_01_legleft", true, null);
            mWeaponItems = UpdateList("weapon", true, null);
            // The three attachment lists share the search string and differ only by the mesh
            // anchor filter.
            mWeaponAttachmentsMuzzleItems = UpdateList("attachment", true, "muzzle");
            mWeaponAttachmentsScopeItems = UpdateList("attachment", true, "scope");
            mWeaponAttachmentsUnderbarrelItems = UpdateList("attachment", true, "underbarrel");
            mGearFaceItems = UpdateList("gear_face", true, null);
            mGearJacketItems = UpdateList("gear_jacket", true, null);
            mGearBodyItems = UpdateList("gear_body", true, null);
            mGearLegsItems = UpdateList("gear_legs", true, null);

            // The getter loads mBase and returns a first instance, which is shown until the first
            // combine replaces it.
            mTargetCharacter = new Attachable(HumanMesh, "");
            mCameraBehaviour = GetComponent<CharacterEditorCameraBehaviour>();

            // Spec color and shininess are read from the prefab's original material so
            // UpdateVisualItemConfiguration can write them back onto each combined material.
            mMaterialSpecularColor = mTargetCharacter.GameObject.GetComponentInChildren<Renderer>().material.GetColor("_SpecColor");
            mMaterialShininess = mTargetCharacter.GameObject.GetComponentInChildren<Renderer>().material.GetFloat("_Shininess");

            mCameraBehaviour.lockAxisY = true;
        }

        /// <summary>
        /// Every read reloads the prefab into mBase and returns a new instance.
        /// </summary>
        private GameObject HumanMesh
        {
            get
            {
                mBase = (GameObject)Resources.Load("CharacterCreation/Prefabs/human_male_01", typeof(GameObject));

                return Instantiate(mBase);
            }
        }

        private int mCurrentTextureResolution = 512;
        private bool mRenderNormal = true;

        /// <summary>
        /// Each entry becomes a resolution button, and the chosen value is used as the combined
        /// texture size.
        /// </summary>
        public int[] TextureResolutions;

        /// <summary>
        /// Stays 0 until the first combine, which is why ToggleNormalRenderingGUI falls back to
        /// 512.
        /// </summary>
        private int mLastTextureSize;

        private Color mMaterialSpecularColor;
        private float mMaterialShininess;

        /// <summary>
        /// Set by ToggleItem and cleared at the end of OnGUI, so several presses in one call lead
        /// to a single rebuild.
        /// </summary>
        private bool mUpdateCharacter;
        private bool mUpdateWeapon;

        private int mDefaultSpacing = 15;

        //Tool flags
        private bool mInitializedBaseTexture;
        private bool mHideGUI;

        public AnimationClip DefaultClip;

        private void OnGUI()
        {
            // Releasing G hides or shows the whole editor.
            if (Event.current.type == EventType.keyUp)
            {
                if(Event.current.keyCode == KeyCode.G)
                    mHideGUI = !mHideGUI;
            }

            if (mHideGUI)
                return;

            GUILayout.BeginVertical();

            GUILayout.Label(string.Format("Texture size ({0}x{0})", mCurrentTextureResolution));

            GUILayout.BeginHorizontal();

            ToggleNormalRenderingGUI();

            ChangeTextureResolutionGUI();

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();

            RenderCameraGUI();

            GUILayout.Space(mDefaultSpacing);

            GUILayout.BeginVertical();

            GUILayout.Label("Items");

            // The first press moves Body from -1 to the first skin and sets the character flag, so
            // the rebuild below runs in the same call; later presses cycle through the skins.
            if (GUILayout.Button("Initialize Combine"))
            {
                ToggleItem(mSkinItems, Slots.Body);

                mInitializedBaseTexture = true;
            }

            GUILayout.EndVertical();

            // Until initialized, the slot sections are hidden and no rebuild can be triggered from
            // here.
            if (!mInitializedBaseTexture)
                return;

            RenderCharacterCustomizationsGUI();

            RenderAugmentationsGUI();

            RenderToggleWeaponsGUI();

            RenderToggleWeaponAttachmentsGUI();

            RenderMeshGearGUI();

            if (mUpdateCharacter)
            {
                // The flag is cleared before rebuilding, so only a new toggle sets it again.
                mUpdateCharacter = false;

                UpdateVisualItemConfiguration(mCurrentTextureResolution);
            }

            if (mUpdateWeapon)
            {
                mUpdateWeapon = false;

                UpdateWeapon(mCurrentTextureResolution);
            }
        }

        /// <summary>
        /// Flips whether normal maps are blended and rebuilds at once with the last size used,
        /// instead of waiting for the flag.
        /// </summary>
        private void ToggleNormalRenderingGUI()
        {
            if (GUILayout.Button("Normal: " + mRenderNormal))
            {
                var lRenderer = mTargetCharacter.GameObject.GetComponentInChildren<Renderer>();

                mRenderNormal = !mRenderNormal;

                // The shader is swapped on the current renderer; the rebuild below then replaces
                // the character, and mRenderNormal decides whether BlendType.Normal is added.
                if (mRenderNormal)
                    lRenderer.material = new Material(Shader.Find("Bumped Specular"));

                else
                    lRenderer.material = new Material(Shader.Find("Specular"));

                int textureSize = 512;

                if (mLastTextureSize != 0)
                    textureSize = mLastTextureSize;

                UpdateVisualItemConfiguration(textureSize);
            }
        }

        /// <summary>
        /// A resolution button rebuilds immediately at the new size and keeps it for later
        /// flag-driven rebuilds.
        /// </summary>
        private void ChangeTextureResolutionGUI()
        {
            for (int i = 0; i < TextureResolutions.Length; i++)
            {
                var lText = TextureResolutions[i];

                if (GUILayout.Button(string.Format("{0}x{0}", lText.ToString())))
                {
                    mCurrentTextureResolution = lText;

                    UpdateVisualItemConfiguration(mCurrentTextureResolution);
                }
            }
        }

        private void RenderCameraGUI()
        {
            GUILayout.Space(mDefaultSpacing);

            GUILayout.BeginVertical();

            GUILayout.Label(string.Format("Camera Look at {0}", mCameraBehaviour.CurrentTarget.name));

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Reset Camera"))
                mCameraBehaviour.ResetCamera();

            // Look-at indices 0, 1 and 2 correspond to the Head, Body and Legs buttons.
            if (GUILayout.Button("Head"))
                mCameraBehaviour.UpdateLookAtIndex(0, true);

            if (GUILayout.Button("Body"))
                mCameraBehaviour.UpdateLookAtIndex(1, true);

            if (GUILayout.Button("Legs"))
                mCameraBehaviour.UpdateLookAtIndex(2, true);

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();

            GUILayout.Space(mDefaultSpacing);

            //Lock camera axis
            GUILayout.BeginVertical();

            if (GUILayout.Button("Toggle Camera"))
                mCameraBehaviour.Toggle();

            GUILayout.BeginHorizontal();

            GUILayout.Label("Lock camera rotation axis:");

            mCameraBehaviour.lockAxisX = GUILayout.Toggle(mCameraBehaviour.lockAxisX, "X");
            mCameraBehaviour.lockAxisY = GUILayout.Toggle(mCameraBehaviour.lockAxisY, "Y");

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
        }

        private void RenderCharacterCustomizationsGUI()
        {
            GUILayout.BeginVertical();

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Face"))
                ToggleItem(mFaceItems, Slots.Face);

            if (GUILayout.Button("Tattoo"))
                ToggleItem(mTattooItems, Slots.Tattoo);

            if (GUILayout.Button("Shirt"))
                ToggleItem(mShirtItems, Slots.Shirt);

            if (GUILayout.Button("Necklace"))
                ToggleItem(mNecklaceItems, Slots.Necklace);

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
        }

        private void RenderAugmentationsGUI()
        {
            GUILayout.Space(mDefaultSpacing);

            GUILayout.BeginVertical();

            GUILayout.Label("Augmentations");

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Arm - Right"))
                ToggleItem(mAugArmRightItems, Slots.AugArmRight);

            if (GUILayout.Button("Arm - Left"))
                ToggleItem(mAugArmLeftItems, Slots.AugArmLeft);

            if (GUILayout.Button("Leg - Right"))
                ToggleItem(mAugLegRightItems, Slots.AugLegRight);

            if (GUILayout.Button("Leg - Left"))
                ToggleItem(mAugLegLeftItems, Slots.AugLegLeft);

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
        }

        private void RenderToggleWeaponsGUI()
        {
            GUILayout.Space(mDefaultSpacing);

            GUILayout.BeginVertical();

            GUILayout.Label("Weapons");

            if (GUILayout.Button("Weapon - Right Hand"))
            {
                ToggleItem(mWeaponItems, Slots.Weapon);
            }

            GUILayout.EndVertical();
        }

        /// <summary>
        /// Attachment buttons appear only while a combined weapon exists.
        /// </summary>
        private void RenderToggleWeaponAttachmentsGUI()
        {
            if (mTargetWeapon == null)
                return;

            GUILayout.BeginVertical();

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Scope"))
                ToggleItem(mWeaponAttachmentsScopeItems, Slots.WeaponAttachmentScope);

            if (GUILayout.Button("Muzzle"))
                ToggleItem(mWeaponAttachmentsMuzzleItems, Slots.WeaponAttachmentMuzzle);

            if (GUILayout.Button("Underbarrel"))
                ToggleItem(mWeaponAttachmentsUnderbarrelItems, Slots.WeaponAttachmentUnderbarrel);

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
        }

        private void RenderMeshGearGUI()
        {
            GUILayout.Space(mDefaultSpacing);

            GUILayout.BeginVertical();

            GUILayout.Label("Mesh Gear");

            GUILayout.BeginHorizontal();

            if (GUILayout.Button("Face"))
                ToggleItem(mGearFaceItems, Slots.GearFace);

            if (GUILayout.Button("Jacket"))
                ToggleItem(mGearJacketItems, Slots.GearJacket);

            if (GUILayout.Button("Body"))
                ToggleItem(mGearBodyItems, Slots.GearBody);

            if (GUILayout.Button("Legs"))
                ToggleItem(mGearLegsItems, Slots.GearLegs);

            GUILayout.EndHorizontal();

            GUILayout.EndVertical();
        }

        /// <summary>
        /// Only the item name is lower-cased, so searchString must already be lower case. The
        /// anchor test applies only when anchor is non-null, as in "attachment" plus "muzzle". With
        /// addEmpty, a VisualItem with a null Name is appended as the empty choice.
        /// </summary>
        private List<IVisualItem> UpdateList(string searchString, bool addEmpty, string anchor)
        {
            var lResult = ItemRepository.Where(item => item.Name.ToLower().Contains(searchString) && (anchor == null || (anchor != null && item.Mesh.Anchor.Contains(anchor)))).ToList();

            if (addEmpty)
                lResult.Add(new VisualItem() { Name = null });

            return lResult;
        }

        /// <summary>
        /// Advances the slot's index modulo the list length and stores that item's name. For a list
        /// of two items plus the empty entry, the index goes -1→0→1→2→0, and index 2 stores null.
        /// An empty list leaves the slot untouched.
        /// </summary>
        private void ToggleItem(List<IVisualItem> list, Slots slot)
        {
            if (list.Count == 0)
                return;

            var lSlotIndex = (int)slot;

            if (mIsEditor)
                Debug.Log(string.Format("Texture count for index {0} = {1}.", lSlotIndex, list.Count));

            mCurrentCharacterConfigurationIDs[lSlotIndex] = (mCurrentCharacterConfigurationIDs[lSlotIndex] + 1) % list.Count;

            mCurrentCharacterConfiguration[lSlotIndex] = list[mCurrentCharacterConfigurationIDs[lSlotIndex]].Name;

            // Body through AugLegLeft (0–8) and gear slots (13 and up) mark the character; Weapon
            // and its attachments (9–12) mark the weapon.
            if (lSlotIndex < 9)
                mUpdateCharacter = true;

            else if (lSlotIndex >= 9 && lSlotIndex < 13)
                mUpdateWeapon = true;

            else
                mUpdateCharacter = true;
        }

        /// <summary>
        /// Rebuilds the character from a fresh instance of mBase, adding one element for each
        /// non-null slot below Weapon and for each chosen gear item. lConfigurationsCount starts at
        /// 1 for the base and counts only gear items. The rendering size is the texture size
        /// divided by ceil(sqrt(count)): with two gear items, count is 3, the divisor is 2, and a
        /// 512 texture renders at 256.
        /// </summary>
        private void UpdateVisualItemConfiguration(int size)
        {
            IVisualItemCombinationElement lRootCombinationElement = new DynamicCombinationElement(new Attachable(Instantiate(mBase), ""));

            var lConfigurationsCount = 1;

            for (int i = 0; i < (int)Slots.Weapon; i++)
            {
                if (mCurrentCharacterConfiguration[i] == null)
                    continue;

                // Slots below Weapon cover the texture-style items, skin, face, tattoo, shirt,
                // necklace and the four augmentations, and none of them add to
                // lConfigurationsCount.
                new VisualItemCombinationElement(ItemRepository[mCurrentCharacterConfiguration[i]] as VisualItem, lRootCombinationElement);
            }

            var name = mCurrentCharacterConfiguration[(int)Slots.GearFace];
            if (name != null)
            {
                new VisualItemCombinationElement(ItemRepository[name], lRootCombinationElement);

                lConfigurationsCount++;
            }

            name = mCurrentCharacterConfiguration[(int)Slots.GearJacket];
            if (name != null)
            {
                new VisualItemCombinationElement(ItemRepository[name], lRootCombinationElement);

                lConfigurationsCount++;
            }

            name = mCurrentCharacterConfiguration[(int)Slots.GearBody];
            if (name != null)
            {
                new VisualItemCombinationElement(ItemRepository[name], lRootCombinationElement);

                lConfigurationsCount++;
            }

            name = mCurrentCharacterConfiguration[(int)Slots.GearLegs];
            if (name != null)
            {
                new VisualItemCombinationElement(ItemRepository[name], lRootCombinationElement);

                lConfigurationsCount++;
            }

            var lDivision = (int)Mathf.Ceil(Mathf.Sqrt(lConfigurationsCount));

            var lSpecificationFlag = BlendType.Diffuse;

            // Normal maps are blended alongside diffuse only while normal rendering is on.
            if (mRenderNormal)
                lSpecificationFlag |= BlendType.Normal;


            var lSpecification = new TextureCombiningSpecification(lSpecificationFlag)
            {
                UVTemplate = RegionRepository[UV_REGION] as UVTemplate<UVRegion>,
                Size = size,
                RenderingSize = new RENSAREN.Core.Compatibility.Math.IntVector2D(size / lDivision, size / lDivision)
            };

            // The weapon is detached before the old character is disposed and reattached to the
            // new one at the end of this method.
            if (mTargetWeapon != null)
                mTargetWeapon.Detach();

            if (mTargetCharacter != null)
                mTargetCharacter.Dispose();

            // LoadItem builds the textured item and CombineMeshes replaces it with the
            // mesh-combined result, so the reference is reassigned twice.
            mTargetCharacter = Combiner.LoadItem(lRootCombinationElement, lSpecification);

            mTargetCharacter = Combiner.CombineMeshes(mTargetCharacter);

            // DefaultClip comes from the inspector and is added under the name "default" to each
            // new character's animation component.
            mTargetCharacter.GameObject.animation.AddClip(DefaultClip, "default");

            mTargetCharacter.GameObject.animation.Play("default");

            mLastTextureSize = size;

            //We need to restore the original shaders' values
            Renderer lCharacterRenderer = mTargetCharacter.GameObject.GetComponentInChildren<Renderer>();

            lCharacterRenderer.material.SetColor("_SpecColor", mMaterialSpecularColor);
            lCharacterRenderer.material.SetFloat("_Shininess", mMaterialShininess);

            if (mTargetWeapon != null)
                mTargetWeapon.AttachTo(mTargetCharacter);
        }

        /// <summary>
        /// Disposes any existing weapon and returns with none when the Weapon slot is empty.
        /// Otherwise it combines the weapon with any chosen muzzle, scope and underbarrel items,
        /// using the same grid division as the character but diffuse only. It then attaches the
        /// result to the current character.
        /// </summary>
        private void UpdateWeapon(int size)
        {
            //Remove old weapon, if it exists
            if (mTargetWeapon != null)
                mTargetWeapon.Dispose();

            mTargetWeapon = null;

            if (mCurrentCharacterConfiguration[(int)Slots.Weapon] == null)
                return;

            var lConfigurationsCount = 1;

            IVisualItemCombinationElement lCombinationElement = new VisualItemCombinationElement(ItemRepository[mCurrentCharacterConfiguration[(int)Slots.Weapon]]);

            // Attachments are added only when the weapon index is not the last list entry, which
            // is the empty choice.
            if (mCurrentCharacterConfigurationIDs[(int)Slots.Weapon] != mWeaponItems.Count - 1)
            {
                var name = mCurrentCharacterConfiguration[(int)Slots.WeaponAttachmentMuzzle];
                if (name != null)
                {
                    new VisualItemCombinationElement(ItemRepository[name], lCombinationElement);

                    lConfigurationsCount++;
                }

                name = mCurrentCharacterConfiguration[(int)Slots.WeaponAttachmentScope];
                if (name != null)
                {
                    new VisualItemCombinationElement(ItemRepository[name], lCombinationElement);

                    lConfigurationsCount++;
                }

                name = mCurrentCharacterConfiguration[(int)Slots.WeaponAttachmentUnderbarrel];

                if (name != null)
                {
                    new VisualItemCombinationElement(ItemRepository[name], lCombinationElement);

                    lConfigurationsCount++;
                }
            }

            var lDivision = (int)Mathf.Ceil(Mathf.Sqrt(lConfigurationsCount));

            var lSpecification = new TextureCombiningSpecification(BlendType.Diffuse)
            {
                UVTemplate = RegionRepository[UV_REGION] as UVTemplate<UVRegion>,
                Size = size,
                RenderingSize = new RENSAREN.Core.Compatibility.Math.IntVector2D(size / lDivision, size / lDivision)
            };

            mTargetWeapon = Combiner.LoadItem(lCombinationElement, lSpecification);

            mTargetWeapon = Combiner.CombineMeshes(mTargetWeapon);

            // The weapon needs an existing character, which Start provides before any button can
            // call this.
            mTargetWeapon.AttachTo(mTargetCharacter);

            mLastTextureSize = size;
        }
    }
}
