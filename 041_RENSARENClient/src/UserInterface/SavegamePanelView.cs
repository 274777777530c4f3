/*
 * Gives typed access to the main-menu savegame panel prefab: its title, scroll view, selection
 * accessors, glyph anchor, back text, load animation and a back-button child view. The back-button
 * view is built once in the constructor from the BackButton sub-access and then cached. All other
 * properties look their component up by name on each read. The parameterless constructor
 * instantiates the prefab from Resources before wrapping it.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
    public class SavegamePanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        private CodeAccess mCodeAccess;

        public SavegamePanelView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
            mBackButton = new SavegamePanelView.BackButtonView(mCodeAccess.GetSubAccess("BackButton").gameObject);
        }

        public SavegamePanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/SavegamePanel")))
        {
        }

        public GameObject gameObject
        {
            get{ return mCodeAccess.gameObject; }
        }

        public RectTransform ContentGroup
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("ContentGroup"); }
        }

        /// <summary>
        /// Returned as interface types, so callers drive selection through
        /// ISelectionScrollViewAccess and, below, ISubSelectorAccess rather than through concrete
        /// components.
        /// </summary>
        public ISelectionScrollViewAccess ScrollViewAccess
        {
            get{ return mCodeAccess.GetComponent<ISelectionScrollViewAccess>("ScrollViewAccess"); }
        }

        public ISubSelectorAccess SubSelectorAccess
        {
            get{ return mCodeAccess.GetComponent<ISubSelectorAccess>("SubSelectorAccess"); }
        }

        public ITextMeshProUGUIAccess Title
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title"); }
        }

        /// <summary>
        /// This and ScrollViewAccess are separate lookups under different names, one returning a
        /// RectTransform and the other an interface.
        /// </summary>
        public RectTransform ScrollView
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("ScrollView"); }
        }

        public RectTransform GlyphsAnchor
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("GlyphsAnchor"); }
        }

        /// <summary>
        /// Resolved on the panel's own CodeAccess. It is a different lookup from BackButton.Text,
        /// which goes through the back button's CodeAccess.
        /// </summary>
        public ITextMeshProUGUIAccess BackText
        {
            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("BackText"); }
        }

        public RectTransform LoadAnimation
        {
            get{ return mCodeAccess.GetComponent<RectTransform>("LoadAnimation"); }
        }

        private BackButtonView mBackButton;
        public BackButtonView BackButton
        {
            get{ return mBackButton; }
        }

        public class BackButtonView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public BackButtonView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get{ return mCodeAccess.gameObject; }
            }

            public JANButton JANButton
            {
                get{ return mCodeAccess.GetComponent<JANButton>("JANButton"); }
            }

            public ITextMeshProUGUIAccess Text
            {
                get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
            }

            /// <summary>
            /// Typed as a plain Component, so callers cast it themselves. It is separate from the
            /// panel's GlyphsAnchor, which is a RectTransform on a different CodeAccess.
            /// </summary>
            public Component GlyphAnchor
            {
                get{ return mCodeAccess.GetComponent<Component>("GlyphAnchor"); }
            }
        }
    }

}
