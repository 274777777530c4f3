/*
 * Gives typed access to the parts of a character info panel built from a prefab. A CodeAccess
 * component on the root maps string keys to components and to nested sub-accesses. Each component
 * property asks it for one component by a fixed key, while the single nested group, RageBarMax, is
 * wrapped once in the constructor and kept in a field. Callers either pass in an existing
 * GameObject or use the parameterless constructor, which loads and instantiates the prefab first
 * and then takes the same path.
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
using GameObject = UnityEngine.GameObject;

namespace RENSAREN.Client.UserInterface
{
    public class CharacterInfoPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Fetched from the root object passed to the constructor. Every property of the panel, and
        /// the source of the cached sub-view, goes through it.
        /// </summary>
        private CodeAccess mCodeAccess;
        /// <summary>
        /// Created once during construction and returned unchanged by RageBarMax, so all callers
        /// share the same wrapper instead of getting a new one on each read.
        /// </summary>
        private CharacterInfoPanelView.RageBarMaxView mRageBarMax;

        /// <summary>
        /// Wraps an object that already exists. The object must carry a CodeAccess component, and
        /// that component must resolve the RageBarMax sub-access, because both results are
        /// dereferenced straight away. There is no later point at which a missing part could be
        /// filled in.
        /// </summary>
        public CharacterInfoPanelView(UnityEngine.GameObject instance)
        {
            this.mCodeAccess = instance.GetComponent<CodeAccess>();
            // The nested view gets the sub-access's own GameObject, so CurrentRage and Highlight
            // are later looked up in the CodeAccess on that object, not in the panel root's.
            this.mRageBarMax = new CharacterInfoPanelView.RageBarMaxView(this.mCodeAccess.GetSubAccess("RageBarMax").gameObject);
        }

        /// <summary>
        /// Loads the prefab at the fixed Resources path, instantiates a new copy and hands it to
        /// the other constructor, so each call adds one object to the scene that nothing in this
        /// class destroys. If the path doesn't resolve, Resources.Load returns null and Instantiate
        /// fails before the view exists.
        /// </summary>
        public CharacterInfoPanelView()
          : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/CharacterInfoPanel")))
        {
        }

        /// <summary>
        /// Returns the object that holds the root CodeAccess. That is the instance given to the
        /// constructor, since the keyless GetComponent call there searches only that object.
        /// </summary>
        public UnityEngine.GameObject gameObject
        {
            get
            {
                return this.mCodeAccess.gameObject;
            }
        }

        /// <summary>
        /// Each component property queries CodeAccess anew on every read and stores nothing. The
        /// string key, not the property name, is what must match the prefab's entry.
        /// </summary>
        public ITextMeshProUGUIAccess CharacterInfoTitle
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("CharacterInfoTitle");
            }
        }

        public UnityEngine.UI.Image PersonalHealthMax
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("PersonalHealthMax");
            }
        }

        public UnityEngine.UI.Image CurrentHealth
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentHealth");
            }
        }

        public ITextMeshProUGUIAccess HealthText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("HealthText");
            }
        }

        public ITextMeshProUGUIAccess RageText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("RageText");
            }
        }

        public RectTransform Percs
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("Percs");
            }
        }

        public RectTransform Afflictions
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("Afflictions");
            }
        }

        public UnityEngine.UI.Image CurrentHealthMask
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentHealthMask");
            }
        }

        public ITextMeshProUGUIAccess HydrationText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("HydrationText");
            }
        }

        public UnityEngine.UI.Image CurrentHydration
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentHydration");
            }
        }

        public UnityEngine.UI.Image Icon
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Icon");
            }
        }

        public ITextMeshProUGUIAccess NaturalArmorText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NaturalArmorText");
            }
        }

        public ITextMeshProUGUIAccess APText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("APText");
            }
        }

        public UIEventHandlers RageUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("RageUIHandler");
            }
        }

        public UIEventHandlers HealthUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("HealthUIHandler");
            }
        }

        public UIEventHandlers ThirstUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("ThirstUIHandler");
            }
        }

        public UIEventHandlers NaturalArmorUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("NaturalArmorUIHandler");
            }
        }

        public UIEventHandlers ActionPointsUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("ActionPointsUIHandler");
            }
        }

        public RectTransform HealthGroup
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("HealthGroup");
            }
        }

        public RectTransform RageGroup
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("RageGroup");
            }
        }

        public RectTransform ThirstGroup
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("ThirstGroup");
            }
        }

        public RectTransform NaturalArmor
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("NaturalArmor");
            }
        }

        public RectTransform ActionPoints
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("ActionPoints");
            }
        }

        public RectTransform ImmuneGroup
        {
            get
            {
                return this.mCodeAccess.GetComponent<RectTransform>("ImmuneGroup");
            }
        }

        public UIEventHandlers ImmuneUIHandler
        {
            get
            {
                return this.mCodeAccess.GetComponent<UIEventHandlers>("ImmuneUIHandler");
            }
        }

        public ITextMeshProUGUIAccess ImmuneText
        {
            get
            {
                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ImmuneText");
            }
        }

        public UnityEngine.UI.Image CurrentImmune
        {
            get
            {
                return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentImmune");
            }
        }

        /// <summary>
        /// Unlike the properties above, this returns the wrapper stored at construction time
        /// without touching CodeAccess.
        /// </summary>
        public CharacterInfoPanelView.RageBarMaxView RageBarMax
        {
            get
            {
                return this.mRageBarMax;
            }
        }

        /// <summary>
        /// Wraps the RageBarMax sub-object. It implements only ICodifiedGameObject and has no
        /// constructor that loads a prefab, so it is built around a GameObject taken from an
        /// existing panel hierarchy.
        /// </summary>
        public class RageBarMaxView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public RageBarMaxView(UnityEngine.GameObject instance)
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

            public UnityEngine.UI.Image CurrentRage
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentRage");
                }
            }

            public UnityEngine.UI.Image Highlight
            {
                get
                {
                    return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Highlight");
                }
            }
        }
    }
}
