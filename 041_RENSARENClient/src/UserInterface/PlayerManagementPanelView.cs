/*
 * Wraps the main-menu player management panel prefab in a tree of typed view classes that mirrors
 * its hierarchy, so callers reach named UI parts through properties. Each view holds the
 * CodeAccess component of its own GameObject. Constructors walk down the tree by calling
 * GetSubAccess with a child name and building the child view from that sub-access's GameObject, so
 * the whole tree is built once, top-down, when the root is created. Child views are cached in
 * fields, while leaf components are fetched by name on every property read.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Root of the view tree. It caches one child view, the lobby panel, and exposes two components
    /// that are looked up by name on each read.
    /// </summary>
    public class PlayerManagementPanelView : ICodifiedGameObject, ICodifiedPrefab
    {
        /// <summary>
        /// Set once in the constructor and never reassigned. Every property reads through it, so it
        /// has to be assigned before any child view is built.
        /// </summary>
        private CodeAccess mCodeAccess;

        /// <summary>
        /// Wraps an existing instance. Unity's GetComponent returns null when the GameObject has no
        /// CodeAccess, and the next line would then throw a NullReferenceException, so the instance
        /// must carry that component on its own root.
        /// </summary>
        public PlayerManagementPanelView(GameObject instance)
        {
            mCodeAccess = instance.GetComponent<CodeAccess>();
            // The whole lobby subtree, down to its leaf views, is built here, eagerly, so every
            // named child it asks for is resolved at construction time rather than on first
            // access.
            mMultiplayerLobbyPanel = new PlayerManagementPanelView.MultiplayerLobbyPanelView(mCodeAccess.GetSubAccess("MultiplayerLobbyPanel").gameObject);
        }

        /// <summary>
        /// Loads the prefab from the Resources path, instantiates a new copy, then delegates to the
        /// wrapping constructor. Each call creates a fresh scene object that stays in the scene
        /// until destroyed.
        /// </summary>
        public PlayerManagementPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/MainMenu/PlayerManagementPanel")))
        {
        }

        public GameObject gameObject
        {
            // This is the instance passed to the constructor, because the CodeAccess was fetched
            // from that object itself.
            get{ return mCodeAccess.gameObject; }
        }

        public Component HostName
        {
            // Typed only as Component, so callers must cast it to the concrete component they
            // expect. The lookup runs again on every read, and GuestName below works the same way.
            get{ return mCodeAccess.GetComponent<Component>("HostName"); }
        }

        public Component GuestName
        {
            get{ return mCodeAccess.GetComponent<Component>("GuestName"); }
        }

        /// <summary>
        /// Assigned in the constructor and only read afterwards, so every access returns the same
        /// lobby view object.
        /// </summary>
        private MultiplayerLobbyPanelView mMultiplayerLobbyPanel;
        public MultiplayerLobbyPanelView MultiplayerLobbyPanel
        {
            get{ return mMultiplayerLobbyPanel; }
        }

        /// <summary>
        /// Mirrors the lobby subtree. Its constructor builds three child views in order, each from
        /// a named sub-access of this view's own CodeAccess.
        /// </summary>
        public class MultiplayerLobbyPanelView : ICodifiedGameObject
        {
            private CodeAccess mCodeAccess;

            public MultiplayerLobbyPanelView(GameObject instance)
            {
                mCodeAccess = instance.GetComponent<CodeAccess>();
                // Inside this class the name PlayerManagementPanelView binds to the nested type
                // declared below, not to the outer root class, because C# finds the nested member
                // first. If that nested class were renamed or removed, this line would silently
                // rebind to the outer type and its constructor.
                mPlayerManagementPanel = new PlayerManagementPanelView(mCodeAccess.GetSubAccess("PlayerManagementPanel").gameObject);
                mStartGameButton = new StartGameButtonView(mCodeAccess.GetSubAccess("StartGameButton").gameObject);
                mLeaveGameButton = new LeaveGameButtonView(mCodeAccess.GetSubAccess("LeaveGameButton").gameObject);
            }

            public GameObject gameObject
            {
                get{ return mCodeAccess.gameObject; }
            }

            public ITextMeshProUGUIAccess Title
            {
                get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title"); }
            }

            /// <summary>
            /// GlyphsAnchor and MainButtonGroup are returned as bare RectTransforms, so nothing
            /// beneath them is wrapped in a view.
            /// </summary>
            public RectTransform GlyphsAnchor
            {
                get{ return mCodeAccess.GetComponent<RectTransform>("GlyphsAnchor"); }
            }

            public RectTransform MainButtonGroup
            {
                get{ return mCodeAccess.GetComponent<RectTransform>("MainButtonGroup"); }
            }

            private PlayerManagementPanelView mPlayerManagementPanel;
            public PlayerManagementPanelView PlayerManagementPanel
            {
                get{ return mPlayerManagementPanel; }
            }

            private StartGameButtonView mStartGameButton;
            public StartGameButtonView StartGameButton
            {
                get{ return mStartGameButton; }
            }

            private LeaveGameButtonView mLeaveGameButton;
            public LeaveGameButtonView LeaveGameButton
            {
                get{ return mLeaveGameButton; }
            }

            /// <summary>
            /// A nested view with the same name as the root, for the inner player management
            /// subtree. It is a separate type with no prefab-loading constructor, so it can only
            /// wrap an existing child object.
            /// </summary>
            public class PlayerManagementPanelView : ICodifiedGameObject
            {
                private CodeAccess mCodeAccess;

                public PlayerManagementPanelView(GameObject instance)
                {
                    mCodeAccess = instance.GetComponent<CodeAccess>();
                    // Only one child named PlayerGroup and one named MercAssignmentGroupEntry are
                    // wrapped. Nothing here enumerates repeated entries.
                    mPlayerGroup = new PlayerGroupView(mCodeAccess.GetSubAccess("PlayerGroup").gameObject);
                    mMercAssignmentGroupEntry = new MercAssignmentGroupEntryView(mCodeAccess.GetSubAccess("MercAssignmentGroupEntry").gameObject);
                }

                public GameObject gameObject
                {
                    get{ return mCodeAccess.gameObject; }
                }

                /// <summary>
                /// The outer root has no such property, so layout code reaches this group through
                /// MultiplayerLobbyPanel.PlayerManagementPanel.
                /// </summary>
                public RectTransform PlayerManagementGroup
                {
                    get{ return mCodeAccess.GetComponent<RectTransform>("PlayerManagementGroup"); }
                }

                private PlayerGroupView mPlayerGroup;
                public PlayerGroupView PlayerGroup
                {
                    get{ return mPlayerGroup; }
                }

                private MercAssignmentGroupEntryView mMercAssignmentGroupEntry;
                public MercAssignmentGroupEntryView MercAssignmentGroupEntry
                {
                    get{ return mMercAssignmentGroupEntry; }
                }

                /// <summary>
                /// Views one player group. Its constructor builds four leaf child views, one from
                /// each named sub-access.
                /// </summary>
                public class PlayerGroupView : ICodifiedGameObject
                {
                    private CodeAccess mCodeAccess;

                    public PlayerGroupView(GameObject instance)
                    {
                        mCodeAccess = instance.GetComponent<CodeAccess>();
                        // The order of these four constructions has no effect on the views
                        // themselves, since each one reads only its own sub-access.
                        mButtonText = new ButtonTextView(mCodeAccess.GetSubAccess("ButtonText").gameObject);
                        mToggleText = new ToggleTextView(mCodeAccess.GetSubAccess("ToggleText").gameObject);
                        mButtonImage = new ButtonImageView(mCodeAccess.GetSubAccess("ButtonImage").gameObject);
                        mToggleImage = new ToggleImageView(mCodeAccess.GetSubAccess("ToggleImage").gameObject);
                    }

                    public GameObject gameObject
                    {
                        get{ return mCodeAccess.gameObject; }
                    }

                    /// <summary>
                    /// Returned as a plain Image, so how it shows the ready state is left to the
                    /// caller.
                    /// </summary>
                    public Image ReadyState
                    {
                        get{ return mCodeAccess.GetComponent<Image>("ReadyState"); }
                    }

                    public ITextMeshProUGUIAccess UserId
                    {
                        get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserId"); }
                    }

                    public ITextMeshProUGUIAccess UserName
                    {
                        get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserName"); }
                    }

                    /// <summary>
                    /// Returns the SetTextColorBehavior component registered as UserColor, not a
                    /// color value. Callers change the text color through that behavior.
                    /// </summary>
                    public SetTextColorBehavior UserColor
                    {
                        get{ return mCodeAccess.GetComponent<SetTextColorBehavior>("UserColor"); }
                    }

                    private ButtonTextView mButtonText;
                    public ButtonTextView ButtonText
                    {
                        get{ return mButtonText; }
                    }

                    private ToggleTextView mToggleText;
                    public ToggleTextView ToggleText
                    {
                        get{ return mToggleText; }
                    }

                    private ButtonImageView mButtonImage;
                    public ButtonImageView ButtonImage
                    {
                        get{ return mButtonImage; }
                    }

                    private ToggleImageView mToggleImage;
                    public ToggleImageView ToggleImage
                    {
                        get{ return mToggleImage; }
                    }

                    /// <summary>
                    /// ButtonTextView and the three sibling classes below are leaf views. Their
                    /// constructors only fetch CodeAccess and build no children, and each property
                    /// looks its component up by name on every read.
                    /// </summary>
                    public class ButtonTextView : ICodifiedGameObject
                    {
                        private CodeAccess mCodeAccess;

                        public ButtonTextView(GameObject instance)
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
                    }

                    /// <summary>
                    /// Same shape as ButtonTextView, but pairs a JANToggle with the text and adds a
                    /// Checkmark image.
                    /// </summary>
                    public class ToggleTextView : ICodifiedGameObject
                    {
                        private CodeAccess mCodeAccess;

                        public ToggleTextView(GameObject instance)
                        {
                            mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get{ return mCodeAccess.gameObject; }
                        }

                        public JANToggle JANToggle
                        {
                            get{ return mCodeAccess.GetComponent<JANToggle>("JANToggle"); }
                        }

                        public ITextMeshProUGUIAccess Text
                        {
                            get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                        }

                        public Image Checkmark
                        {
                            get{ return mCodeAccess.GetComponent<Image>("Checkmark"); }
                        }
                    }

                    /// <summary>
                    /// Pairs a JANButton with an Image instead of a text.
                    /// </summary>
                    public class ButtonImageView : ICodifiedGameObject
                    {
                        private CodeAccess mCodeAccess;

                        public ButtonImageView(GameObject instance)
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

                        public Image Image
                        {
                            get{ return mCodeAccess.GetComponent<Image>("Image"); }
                        }
                    }

                    /// <summary>
                    /// Exposes Image and Checkmark as two separate lookups, so the toggle's picture
                    /// and its check mark are distinct components.
                    /// </summary>
                    public class ToggleImageView : ICodifiedGameObject
                    {
                        private CodeAccess mCodeAccess;

                        public ToggleImageView(GameObject instance)
                        {
                            mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get{ return mCodeAccess.gameObject; }
                        }

                        public JANToggle JANToggle
                        {
                            get{ return mCodeAccess.GetComponent<JANToggle>("JANToggle"); }
                        }

                        public Image Image
                        {
                            get{ return mCodeAccess.GetComponent<Image>("Image"); }
                        }

                        public Image Checkmark
                        {
                            get{ return mCodeAccess.GetComponent<Image>("Checkmark"); }
                        }
                    }
                }

                /// <summary>
                /// Leaf view. It reuses the names UserId and UserColor from PlayerGroupView, but
                /// these lookups resolve against this entry's own CodeAccess, so the same name
                /// yields a different component here.
                /// </summary>
                public class MercAssignmentGroupEntryView : ICodifiedGameObject
                {
                    private CodeAccess mCodeAccess;

                    public MercAssignmentGroupEntryView(GameObject instance)
                    {
                        mCodeAccess = instance.GetComponent<CodeAccess>();
                    }

                    public GameObject gameObject
                    {
                        get{ return mCodeAccess.gameObject; }
                    }

                    public ITextMeshProUGUIAccess UserId
                    {
                        get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserId"); }
                    }

                    public JANButton JANButton
                    {
                        get{ return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                    }

                    public Image Portrait
                    {
                        get{ return mCodeAccess.GetComponent<Image>("Portrait"); }
                    }

                    public Image Highlight
                    {
                        get{ return mCodeAccess.GetComponent<Image>("Highlight"); }
                    }

                    public ITextMeshProUGUIAccess MercName_01
                    {
                        get{ return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("MercName_01"); }
                    }

                    public SetTextColorBehavior UserColor
                    {
                        get{ return mCodeAccess.GetComponent<SetTextColorBehavior>("UserColor"); }
                    }
                }
            }

            /// <summary>
            /// Start and leave buttons share one shape: a JANButton and a text, both looked up by
            /// name on each read through their own CodeAccess.
            /// </summary>
            public class StartGameButtonView : ICodifiedGameObject
            {
                private CodeAccess mCodeAccess;

                public StartGameButtonView(GameObject instance)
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
            }

            public class LeaveGameButtonView : ICodifiedGameObject
            {
                private CodeAccess mCodeAccess;

                public LeaveGameButtonView(GameObject instance)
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
            }
        }
    }

}
