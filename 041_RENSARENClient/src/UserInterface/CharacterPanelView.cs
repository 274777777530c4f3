/*
 * Gives typed access to a character panel prefab made of a root with three nested groups. The
 * constructor reads the root CodeAccess, then wraps the sub-accesses Anchor_InventorySlots,
 * PaperdollGroup and Anchor_CharDetails in their own view classes. PaperdollGroupView in turn
 * wraps its Paperdoll sub-access, and all these wrappers are built once and held in fields.
 * Component properties at each level look up a component by key in that level's own CodeAccess
 * every time they are read.
 */
using Codify;
using System;
using Dalvevio.Core.Unity;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Taken from the instance passed to the constructor; the three sub-views are derived from
        /// it.
        /// </summary>
        private CodeAccess mCodeAccess;
        private CharacterPanelView.Anchor_InventorySlotsView mAnchor_InventorySlots;
        private CharacterPanelView.PaperdollGroupView mPaperdollGroup;
        private CharacterPanelView.Anchor_CharDetailsView mAnchor_CharDetails;

        /// <summary>
        /// Builds the whole wrapper tree in one step: three sub-views here, plus the Paperdoll view
        /// created inside PaperdollGroupView, for four wrappers in all besides this one. The
        /// sub-access lookups run in the order shown and each result is dereferenced at once, so
        /// every named sub-access must already exist on the object when this runs.
        /// </summary>
        public CharacterPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            this.mAnchor_InventorySlots = new CharacterPanelView.Anchor_InventorySlotsView(this.mCodeAccess.GetSubAccess("Anchor_InventorySlots").gameObject);
            this.mPaperdollGroup = new CharacterPanelView.PaperdollGroupView(this.mCodeAccess.GetSubAccess("PaperdollGroup").gameObject);
            this.mAnchor_CharDetails = new CharacterPanelView.Anchor_CharDetailsView(this.mCodeAccess.GetSubAccess("Anchor_CharDetails").gameObject);
        }

        /// <summary>
        /// Instantiates a fresh copy of the prefab at the fixed Resources path before wrapping it,
        /// so each call yields a separate scene object. If nothing is found at the path,
        /// Resources.Load returns null and Instantiate fails.
        /// </summary>
        public CharacterPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<UnityEngine.GameObject>("UI/Meta/Inventory/CharacterPanel")))
        {
        }

        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        public UnityEngine.UI.Button CloseButton
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Button>("CloseButton");
            }
        }

        public ITextMeshProUGUIAccess CharacterName
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("CharacterName");
            }
        }

        public ITextMeshProUGUIAccess InventoryTitle
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("InventoryTitle");
            }
        }

        /// <summary>
        /// The three group properties return the wrappers made in the constructor; reading them
        /// never queries CodeAccess.
        /// </summary>
        public CharacterPanelView.Anchor_InventorySlotsView Anchor_InventorySlots
        {
            get
            {
                return this.mAnchor_InventorySlots;
            }
        }

        public CharacterPanelView.PaperdollGroupView PaperdollGroup
        {
            get
            {
                return this.mPaperdollGroup;
            }
        }

        public CharacterPanelView.Anchor_CharDetailsView Anchor_CharDetails
        {
            get
            {
                return this.mAnchor_CharDetails;
            }
        }

        /// <summary>
        /// Wraps the Anchor_InventorySlots sub-object and exposes only its gameObject and one
        /// RectTransform. It has no prefab-loading constructor, so it needs a GameObject from an
        /// existing hierarchy.
        /// </summary>
        public class Anchor_InventorySlotsView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public Anchor_InventorySlotsView(UnityEngine.GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public UnityEngine.GameObject gameObject
            {
                get
                {
                    return this.mCodeAccess.gameObject;
                }
            }

            /// <summary>
            /// The key is the literal string RectTransform, looked up in this sub-object's
            /// CodeAccess, so it refers to an entry of the anchor and not of the panel root.
            /// </summary>
            public RectTransform RectTransform
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("RectTransform");
                }
            }
        }

        /// <summary>
        /// Holds a title text, seven RectTransform anchors and a nested PaperdollView. It keeps its
        /// own CodeAccess, so its keys are resolved against the PaperdollGroup sub-object only.
        /// </summary>
        public class PaperdollGroupView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;
            private CharacterPanelView.PaperdollGroupView.PaperdollView mPaperdoll;

            public PaperdollGroupView(UnityEngine.GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                // Runs as part of the outer panel's constructor, so the Paperdoll sub-access has
                // to be present on PaperdollGroup by the time CharacterPanelView is built.
                this.mPaperdoll = new CharacterPanelView.PaperdollGroupView.PaperdollView(this.mCodeAccess.GetSubAccess("Paperdoll").gameObject);
            }

            public UnityEngine.GameObject gameObject
            {
                get
                {
                    return this.mCodeAccess.gameObject;
                }
            }

            public ITextMeshProUGUIAccess EquipmentTitle
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("EquipmentTitle");
                }
            }

            public RectTransform Anchor_HeadSlot
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_HeadSlot");
                }
            }

            public RectTransform Anchor_BodySlot
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_BodySlot");
                }
            }

            public RectTransform Anchor_LegSlot
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_LegSlot");
                }
            }

            public RectTransform Anchor_WeaponSlot_01
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_WeaponSlot_01");
                }
            }

            public RectTransform Anchor_BackpackSlot
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_BackpackSlot");
                }
            }

            public RectTransform Anchor_Tooltip
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_Tooltip");
                }
            }

            public RectTransform Anchor_UniqueSlot
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("Anchor_UniqueSlot");
                }
            }

            public CharacterPanelView.PaperdollGroupView.PaperdollView Paperdoll
            {
                get
                {
                    return this.mPaperdoll;
                }
            }

            /// <summary>
            /// Innermost wrapper, two levels below the panel root. Its RawImage and PaperdollUI
            /// keys are resolved in the Paperdoll sub-object's CodeAccess.
            /// </summary>
            public class PaperdollView : ICodifiedGameObject
            {
                private CodeAccess mCodeAccess;

                public PaperdollView(UnityEngine.GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public UnityEngine.GameObject gameObject
                {
                    get
                    {
                        return this.mCodeAccess.gameObject;
                    }
                }

                public RawImage RawImage
                {
                    get
                    {
                        return mCodeAccess.GetComponent<RawImage>("RawImage");
                    }
                }

                /// <summary>
                /// Returns a component whose type comes from the Utilities namespace rather than
                /// Unity UI. Like the others, it is fetched by key on each read.
                /// </summary>
                public RENSAREN.Client.UserInterface.Utilities.PaperdollUI PaperdollUI
                {
                    get
                    {
                        return mCodeAccess.GetComponent<RENSAREN.Client.UserInterface.Utilities.PaperdollUI>("PaperdollUI");
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as Anchor_InventorySlotsView, with the same RectTransform key, but bound to
        /// the Anchor_CharDetails sub-object's own CodeAccess.
        /// </summary>
        public class Anchor_CharDetailsView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public Anchor_CharDetailsView(UnityEngine.GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public UnityEngine.GameObject gameObject
            {
                get
                {
                    return this.mCodeAccess.gameObject;
                }
            }

            public RectTransform RectTransform
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("RectTransform");
                }
            }
        }
    }
}
