/*
 * Wraps an instantiated menu bar prefab so that code can reach its time label and two buttons
 * through typed properties. Every view here stores the CodeAccess component of its root object and
 * asks it for a named component on each property read. Only the two button sub-views are cached.
 * The outer constructor builds both of them once, from the sub-accesses "OptionsMenuButton" and
 * "InventoryMenuButton", so each of those child objects must carry its own CodeAccess.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 108

// ReSharper disable once CheckNamespace
namespace RENSAREN.Client.UserInterface {

    public class MenuBarPanelView : ICodifiedGameObject, ICodifiedPrefab {

        /// <summary>
        /// Has the same shape as InventoryMenuButtonView: each getter passes its key string to the
        /// child's CodeAccess on every read instead of caching the component.
        /// </summary>
        public class OptionsMenuButtonView : ICodifiedGameObject {

            private CodeAccess mCodeAccess;

            public OptionsMenuButtonView(GameObject instance) {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }


            public GameObject gameObject {
                get { return mCodeAccess.gameObject; }
            }
            public Image GlyphImage {
                get { return mCodeAccess.GetComponent<Image>("GlyphImage"); }
            }
            public ITextMeshProUGUIAccess Text {
                get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
            }
            public Button Button {
                get { return mCodeAccess.GetComponent<Button>("Button"); }
            }
        }

        public class InventoryMenuButtonView : ICodifiedGameObject {

            private CodeAccess mCodeAccess;

            public InventoryMenuButtonView(GameObject instance) {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }


            public GameObject gameObject {
                get { return mCodeAccess.gameObject; }
            }
            public Image GlyphImage {
                get { return mCodeAccess.GetComponent<Image>("GlyphImage"); }
            }
            public ITextMeshProUGUIAccess Text {
                get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
            }
            public Button Button {
                get { return mCodeAccess.GetComponent<Button>("Button"); }
            }
        }


        private CodeAccess mCodeAccess;
        private OptionsMenuButtonView mOptionsMenuButton;

        private InventoryMenuButtonView mInventoryMenuButton;


        /// <summary>
        /// Loads the "UI/MenuBarPanel" prefab from Resources and instantiates a new copy, so each
        /// call adds a separate object to the scene; if the prefab cannot be loaded, Resources.Load
        /// yields null and Instantiate throws.
        /// </summary>
        public MenuBarPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/MenuBarPanel"))) {
        }


        /// <summary>
        /// mCodeAccess must be assigned first, because both button views are derived from its
        /// sub-accesses on the next lines and then returned unchanged by their properties.
        /// </summary>
        public MenuBarPanelView(GameObject instance) {
            mCodeAccess = instance.GetComponent<CodeAccess>();

            mOptionsMenuButton = new OptionsMenuButtonView(mCodeAccess.GetSubAccess("OptionsMenuButton").gameObject);
            mInventoryMenuButton = new InventoryMenuButtonView(mCodeAccess.GetSubAccess("InventoryMenuButton").gameObject);
        }



        public GameObject gameObject {
            get { return mCodeAccess.gameObject; }
        }

        /// <summary>
        /// Not cached, so every read repeats the keyed lookup on the root CodeAccess.
        /// </summary>
        public ITextMeshProUGUIAccess Time {
            get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Time"); }
        }

        public OptionsMenuButtonView OptionsMenuButton {
            get { return mOptionsMenuButton; }
        }

        public InventoryMenuButtonView InventoryMenuButton {
            get { return mInventoryMenuButton; }
        }
    }
}
