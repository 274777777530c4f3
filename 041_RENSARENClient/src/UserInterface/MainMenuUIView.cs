/*
 * Wraps a loaded scene in a tree of typed view objects, so other code can reach its panels,
 * buttons, labels, toggles, images and video parts through properties instead of searching the
 * hierarchy. The root constructor indexes the CodeAccess components reported under every scene
 * root by object name. It then builds one view per expected top-level name. Each view constructor
 * takes the CodeAccess on its own GameObject and builds its child views through GetSubAccess in
 * the same way, so the whole tree exists once the root constructor returns. After that,
 * view-valued properties only return stored objects, while leaf components are fetched from a
 * view's CodeAccess by string key on every read. The scene must be loaded and every named object
 * present before construction, and hierarchy names must match the key strings exactly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine.Video;
using Codify;

namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Root of the view tree, exposed through the ICodifiedScene interface. Its fourteen view
    /// fields are assigned only in the constructor and read through get-only properties, so every
    /// caller shares one fixed set of wrappers for the life of this instance. Binding another scene
    /// instance means constructing a new MainMenuUIView, because nothing here rebinds the fields.
    /// </summary>
    public class MainMenuUIView : ICodifiedScene
    {
        
        private MainMenuBackgroundPanelView mMainMenuBackgroundPanel;
        
        private BuildRevisionView mBuildRevision;
        
        private CharacterSelectionView mCharacterSelection;
        
        private MultiplayerPanelView mMultiplayerPanel;
        
        private MainMenuPanelView mMainMenuPanel;
        
        private OptionsPanelView mOptionsPanel;
        
        private SavegamePanelView mSavegamePanel;
        
        private ProfileDisplayView mProfileDisplay;
        
        private MultiplayerLobbyPanelView mMultiplayerLobbyPanel;
        
        private DifficultySelectionView mDifficultySelection;
        
        private LoadingScreenView mLoadingScreen;
        
        private MatchmakingPanelView mMatchmakingPanel;
        
        private GameIntroPanelView mGameIntroPanel;
        
        private CreditsView mCredits;
        
        /// <summary>
        /// Reads GetRootGameObjects once, so the scene's roots must already exist when this runs.
        /// Work happens in two phases: first every CodeAccess reported for every root is indexed by
        /// name, then each top-level view is built from that index. Any exception in either phase
        /// escapes the constructor, so the caller never receives a partly built instance.
        /// </summary>
        public MainMenuUIView(Scene scene)
        {
            // Index keyed by object name with the default, case-sensitive string comparer. Because
            // all roots feed one dictionary, a top-level object such as "LoadingScreen" may sit
            // under any root, but its name must be unique across everything collected from the
            // scene.
            Dictionary<string, CodeAccess> codeAccesses = new Dictionary<string, CodeAccess>();
            // One buffer is reused for every root rather than allocated per root. It only carries
            // the current root's results into the inner loop.
            List<CodeAccess> accesses = new List<CodeAccess>();
            // Only this scene's own root objects are visited, so an object that belongs to another
            // loaded scene never enters the index, even if its name matches.
            foreach (GameObject rootObject in scene.GetRootGameObjects())
            {
                // Empties the shared buffer so that only what this root's search reports reaches
                // the Add loop. A leftover entry from the previous root would be a repeated key,
                // which Dictionary.Add rejects with an ArgumentException.
                accesses.Clear();
                // The utility decides which CodeAccess components under this root are reported and
                // puts them in the buffer. This constructor relies only on the names of what it
                // gets back.
                Codify.Utilities.FindImmediateCodeAccessComponents(rootObject.transform, accesses);
                foreach(CodeAccess access in accesses)
                {
                    // The key is the component's Unity object name, which is the name of the
                    // GameObject it sits on. Dictionary.Add throws ArgumentException on a repeated
                    // key. For example, if two collected objects are both named "Credits", the
                    // second Add aborts construction before any view exists.
                    codeAccesses.Add(access.name, access);
                }
            }
            // The string indexer throws KeyNotFoundException for an absent name, so each of these
            // fourteen names is a hard requirement on the scene. Each view constructor also
            // resolves its own children immediately. A missing name deep inside one panel
            // therefore stops construction at that panel's line, and the later fields are never
            // assigned.
            this.mMainMenuBackgroundPanel = new MainMenuBackgroundPanelView(codeAccesses["MainMenuBackgroundPanel"].gameObject);
            this.mBuildRevision = new BuildRevisionView(codeAccesses["BuildRevision"].gameObject);
            this.mCharacterSelection = new CharacterSelectionView(codeAccesses["CharacterSelection"].gameObject);
            this.mMultiplayerPanel = new MultiplayerPanelView(codeAccesses["MultiplayerPanel"].gameObject);
            this.mMainMenuPanel = new MainMenuPanelView(codeAccesses["MainMenuPanel"].gameObject);
            this.mOptionsPanel = new OptionsPanelView(codeAccesses["OptionsPanel"].gameObject);
            this.mSavegamePanel = new SavegamePanelView(codeAccesses["SavegamePanel"].gameObject);
            this.mProfileDisplay = new ProfileDisplayView(codeAccesses["ProfileDisplay"].gameObject);
            // This line builds the deepest part of the tree. The lobby panel creates
            // PlayerManagementPanel, which creates PlayerGroup, which creates four control views.
            // A scene that lacks the "ToggleImage" object under PlayerGroup therefore fails here,
            // even though that name never appears in this constructor.
            this.mMultiplayerLobbyPanel = new MultiplayerLobbyPanelView(codeAccesses["MultiplayerLobbyPanel"].gameObject);
            this.mDifficultySelection = new DifficultySelectionView(codeAccesses["DifficultySelection"].gameObject);
            this.mLoadingScreen = new LoadingScreenView(codeAccesses["LoadingScreen"].gameObject);
            this.mMatchmakingPanel = new MatchmakingPanelView(codeAccesses["MatchmakingPanel"].gameObject);
            this.mGameIntroPanel = new GameIntroPanelView(codeAccesses["GameIntroPanel"].gameObject);
            // Last in the sequence, so it is reached only when all thirteen earlier views, and
            // every child view inside them, were built without an exception.
            this.mCredits = new CreditsView(codeAccesses["Credits"].gameObject);
        }
        
        /// <summary>
        /// Returns the instance built in the constructor. Like every view-valued property in this
        /// file, it performs no lookup, so repeated reads give the same object at the cost of a
        /// field read.
        /// </summary>
        public MainMenuBackgroundPanelView MainMenuBackgroundPanel
        {
            get
            {
                return this.mMainMenuBackgroundPanel;
            }
        }
        
        public BuildRevisionView BuildRevision
        {
            get
            {
                return this.mBuildRevision;
            }
        }
        
        public CharacterSelectionView CharacterSelection
        {
            get
            {
                return this.mCharacterSelection;
            }
        }
        
        public MultiplayerPanelView MultiplayerPanel
        {
            get
            {
                return this.mMultiplayerPanel;
            }
        }
        
        public MainMenuPanelView MainMenuPanel
        {
            get
            {
                return this.mMainMenuPanel;
            }
        }
        
        public OptionsPanelView OptionsPanel
        {
            get
            {
                return this.mOptionsPanel;
            }
        }
        
        public SavegamePanelView SavegamePanel
        {
            get
            {
                return this.mSavegamePanel;
            }
        }
        
        public ProfileDisplayView ProfileDisplay
        {
            get
            {
                return this.mProfileDisplay;
            }
        }
        
        public MultiplayerLobbyPanelView MultiplayerLobbyPanel
        {
            get
            {
                return this.mMultiplayerLobbyPanel;
            }
        }
        
        public DifficultySelectionView DifficultySelection
        {
            get
            {
                return this.mDifficultySelection;
            }
        }
        
        public LoadingScreenView LoadingScreen
        {
            get
            {
                return this.mLoadingScreen;
            }
        }
        
        public MatchmakingPanelView MatchmakingPanel
        {
            get
            {
                return this.mMatchmakingPanel;
            }
        }
        
        public GameIntroPanelView GameIntroPanel
        {
            get
            {
                return this.mGameIntroPanel;
            }
        }
        
        public CreditsView Credits
        {
            get
            {
                return this.mCredits;
            }
        }
        
        /// <summary>
        /// Leaf view over a single CodeAccess. It builds no child views and exposes one text
        /// component looked up by key.
        /// </summary>
        public class BuildRevisionView : ICodifiedGameObject
        {
            
            /// <summary>
            /// The only state each view class in this file keeps. Every property either returns a
            /// stored child view or asks this CodeAccess for a component by string key.
            /// </summary>
            private CodeAccess mCodeAccess;
            
            public BuildRevisionView(GameObject instance)
            {
                // The passed GameObject must carry a CodeAccess component. Unity's GetComponent
                // yields null when there is none, and every later property read goes through this
                // field.
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            /// <summary>
            /// Lower-case to match Unity's own member name. It yields the object passed to the
            /// constructor, because the CodeAccess was fetched from that very object.
            /// </summary>
            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public ITextMeshProUGUIAccess Text
            {
                get
                {
                    // The keyed call runs on every read and this view stores nothing. A caller
                    // that needs the label several times can keep the returned reference instead
                    // of querying again.
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                }
            }
        }
        
        /// <summary>
        /// Panel with four button children, each wrapping a button control and its label. All four
        /// are created in the constructor, and their properties then only return them.
        /// </summary>
        public class MultiplayerPanelView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private NewGameButtonView mNewGameButton;
            
            private LoadGameButtonView mLoadGameButton;
            
            private FindMatchView mFindMatch;
            
            private BackButtonView mBackButton;
            
            /// <summary>
            /// Children are found by name through GetSubAccess on this panel's CodeAccess, not
            /// through the root constructor's dictionary. The name "BackButton" is looked up this
            /// way both here and in DifficultySelectionView.
            /// </summary>
            public MultiplayerPanelView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                // Each child receives only the GameObject of its sub-access and fetches the
                // CodeAccess from it again. The object reached through "NewGameButton" must
                // therefore carry a CodeAccess component itself.
                this.mNewGameButton = new NewGameButtonView(mCodeAccess.GetSubAccess("NewGameButton").gameObject);
                this.mLoadGameButton = new LoadGameButtonView(mCodeAccess.GetSubAccess("LoadGameButton").gameObject);
                this.mFindMatch = new FindMatchView(mCodeAccess.GetSubAccess("FindMatch").gameObject);
                // The simple name BackButtonView resolves to this panel's own nested class, not to
                // the DifficultySelectionView type of the same name, which adds a UIEventHandlers
                // property.
                this.mBackButton = new BackButtonView(mCodeAccess.GetSubAccess("BackButton").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public NewGameButtonView NewGameButton
            {
                get
                {
                    return this.mNewGameButton;
                }
            }
            
            public LoadGameButtonView LoadGameButton
            {
                get
                {
                    return this.mLoadGameButton;
                }
            }
            
            public FindMatchView FindMatch
            {
                get
                {
                    return this.mFindMatch;
                }
            }
            
            public BackButtonView BackButton
            {
                get
                {
                    return this.mBackButton;
                }
            }
            
            /// <summary>
            /// Button child of the multiplayer panel. The button control and its label are separate
            /// keyed lookups on the same CodeAccess, answered under "JANButton" and "Text".
            /// </summary>
            public class NewGameButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public NewGameButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                /// <summary>
                /// The property shares its name with its type. C# resolves the name to the property
                /// in member access and to the class in type positions, so the generic argument in
                /// the getter still names the JANButton class.
                /// </summary>
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Same shape as NewGameButtonView but a separate type. Code handling both buttons must
            /// reach each through its own property or through the shared ICodifiedGameObject
            /// interface.
            /// </summary>
            public class LoadGameButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public LoadGameButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Follows the button pattern even though its class name has no Button suffix. It is
            /// reached under the sub-access name "FindMatch", and only that string has to match the
            /// hierarchy.
            /// </summary>
            public class FindMatchView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public FindMatchView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Back button of the multiplayer panel, exposing only the button control and its
            /// label.
            /// </summary>
            public class BackButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public BackButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
        }
        
        /// <summary>
        /// View over six main-menu buttons, all created in the constructor. Apart from gameObject,
        /// it offers no keyed lookups of its own.
        /// </summary>
        public class MainMenuPanelView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private StartCampaignButtonView mStartCampaignButton;
            
            private LoadCampaignButtonView mLoadCampaignButton;
            
            private MultiplayerButtonView mMultiplayerButton;
            
            private OptionsButtonView mOptionsButton;
            
            private ExitButtonView mExitButton;
            
            private CreditsButtonView mCreditsButton;
            
            /// <summary>
            /// Every one of the six names must lead to an object carrying a CodeAccess, because
            /// each child constructor reads that component immediately. Construction stops at the
            /// first child that cannot be built.
            /// </summary>
            public MainMenuPanelView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                // For example, the object reached through "StartCampaignButton" goes to
                // StartCampaignButtonView, which keeps that object's CodeAccess and later answers
                // JANButton and Text from it.
                this.mStartCampaignButton = new StartCampaignButtonView(mCodeAccess.GetSubAccess("StartCampaignButton").gameObject);
                this.mLoadCampaignButton = new LoadCampaignButtonView(mCodeAccess.GetSubAccess("LoadCampaignButton").gameObject);
                this.mMultiplayerButton = new MultiplayerButtonView(mCodeAccess.GetSubAccess("MultiplayerButton").gameObject);
                this.mOptionsButton = new OptionsButtonView(mCodeAccess.GetSubAccess("OptionsButton").gameObject);
                this.mExitButton = new ExitButtonView(mCodeAccess.GetSubAccess("ExitButton").gameObject);
                this.mCreditsButton = new CreditsButtonView(mCodeAccess.GetSubAccess("CreditsButton").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public StartCampaignButtonView StartCampaignButton
            {
                get
                {
                    return this.mStartCampaignButton;
                }
            }
            
            public LoadCampaignButtonView LoadCampaignButton
            {
                get
                {
                    return this.mLoadCampaignButton;
                }
            }
            
            public MultiplayerButtonView MultiplayerButton
            {
                get
                {
                    return this.mMultiplayerButton;
                }
            }
            
            public OptionsButtonView OptionsButton
            {
                get
                {
                    return this.mOptionsButton;
                }
            }
            
            public ExitButtonView ExitButton
            {
                get
                {
                    return this.mExitButton;
                }
            }
            
            public CreditsButtonView CreditsButton
            {
                get
                {
                    return this.mCreditsButton;
                }
            }
            
            /// <summary>
            /// Start-campaign button view. Like its five siblings it keeps only the CodeAccess, so
            /// the button and label it returns come from a keyed query at the moment of each read.
            /// </summary>
            public class StartCampaignButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public StartCampaignButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Load-campaign button, built from the "LoadCampaignButton" sub-access. Its getters
            /// use the same "JANButton" and "Text" keys as the other button views, but each asks
            /// its own CodeAccess instance.
            /// </summary>
            public class LoadCampaignButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public LoadCampaignButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Multiplayer entry button on the main panel. It is distinct from
            /// MultiplayerPanelView, which is a separate top-level view found through the root
            /// dictionary.
            /// </summary>
            public class MultiplayerButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public MultiplayerButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Options entry button on the main panel. It is distinct from the OptionsPanel
            /// top-level view, which the root constructor builds separately.
            /// </summary>
            public class OptionsButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public OptionsButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Exit button view, with the same two keyed lookups as its siblings.
            /// </summary>
            public class ExitButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public ExitButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Credits entry button on the main panel, built from the "CreditsButton" sub-access.
            /// It is separate from the CreditsView that the root constructor builds from the
            /// "Credits" object.
            /// </summary>
            public class CreditsButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public CreditsButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
        }
        
        /// <summary>
        /// Profile area with two text children. The second child also exposes a RectTransform keyed
        /// "GlyphAnchor" besides its label.
        /// </summary>
        public class ProfileDisplayView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private ProfileNameView mProfileName;
            
            private SwichtProfileTextView mSwichtProfileText;
            
            public ProfileDisplayView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                this.mProfileName = new ProfileNameView(mCodeAccess.GetSubAccess("ProfileName").gameObject);
                // The sub-access name "SwichtProfileText" is matched literally against the
                // hierarchy. Changing the string without renaming the object, or the other way
                // round, breaks construction.
                this.mSwichtProfileText = new SwichtProfileTextView(mCodeAccess.GetSubAccess("SwichtProfileText").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public ProfileNameView ProfileName
            {
                get
                {
                    return this.mProfileName;
                }
            }
            
            public SwichtProfileTextView SwichtProfileText
            {
                get
                {
                    return this.mSwichtProfileText;
                }
            }
            
            public class ProfileNameView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public ProfileNameView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            public class SwichtProfileTextView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public SwichtProfileTextView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
                
                /// <summary>
                /// Typed as RectTransform, so callers get the element's layout rectangle and,
                /// through it, the GameObject the key refers to.
                /// </summary>
                public RectTransform GlyphAnchor
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<RectTransform>("GlyphAnchor");
                    }
                }
            }
        }
        
        /// <summary>
        /// Lobby panel with three child views plus seven direct keyed lookups for its title, texts
        /// and RectTransform groups. The constructor never touches those seven keys; they are first
        /// queried when their getters are read.
        /// </summary>
        public class MultiplayerLobbyPanelView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private PlayerManagementPanelView mPlayerManagementPanel;
            
            private StartGameButtonView mStartGameButton;
            
            private LeaveGameButtonView mLeaveGameButton;
            
            /// <summary>
            /// Only the three child views are resolved here. Title, GlyphsAnchor, MainButtonGroup,
            /// WaitForOtherPlayer, WaitingText, NoSessionText and NoSessionData are left to their
            /// getters.
            /// </summary>
            public MultiplayerLobbyPanelView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                this.mPlayerManagementPanel = new PlayerManagementPanelView(mCodeAccess.GetSubAccess("PlayerManagementPanel").gameObject);
                this.mStartGameButton = new StartGameButtonView(mCodeAccess.GetSubAccess("StartGameButton").gameObject);
                this.mLeaveGameButton = new LeaveGameButtonView(mCodeAccess.GetSubAccess("LeaveGameButton").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public ITextMeshProUGUIAccess Title
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
                }
            }
            
            public RectTransform GlyphsAnchor
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("GlyphsAnchor");
                }
            }
            
            /// <summary>
            /// MainButtonGroup, WaitForOtherPlayer and NoSessionData are exposed as raw
            /// RectTransforms rather than wrapper views, so callers reach their GameObjects through
            /// the returned RectTransform.
            /// </summary>
            public RectTransform MainButtonGroup
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("MainButtonGroup");
                }
            }
            
            public RectTransform WaitForOtherPlayer
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("WaitForOtherPlayer");
                }
            }
            
            /// <summary>
            /// WaitingText and NoSessionText are two keys with the same type. Swapping the strings
            /// would swap which label each property returns without any compile error.
            /// </summary>
            public ITextMeshProUGUIAccess WaitingText
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("WaitingText");
                }
            }
            
            public ITextMeshProUGUIAccess NoSessionText
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NoSessionText");
                }
            }
            
            public RectTransform NoSessionData
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("NoSessionData");
                }
            }
            
            public PlayerManagementPanelView PlayerManagementPanel
            {
                get
                {
                    return this.mPlayerManagementPanel;
                }
            }
            
            public StartGameButtonView StartGameButton
            {
                get
                {
                    return this.mStartGameButton;
                }
            }
            
            public LeaveGameButtonView LeaveGameButton
            {
                get
                {
                    return this.mLeaveGameButton;
                }
            }
            
            /// <summary>
            /// Holds the player group and one merc assignment entry as stored child views. The
            /// PlayerManagementGroup rectangle is looked up only when read.
            /// </summary>
            public class PlayerManagementPanelView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                private PlayerGroupView mPlayerGroup;
                
                /// <summary>
                /// A single entry view bound to the one object named "MercAssignmentGroupEntry".
                /// This class builds no list of entries.
                /// </summary>
                private MercAssignmentGroupEntryView mMercAssignmentGroupEntry;
                
                public PlayerManagementPanelView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                    this.mPlayerGroup = new PlayerGroupView(mCodeAccess.GetSubAccess("PlayerGroup").gameObject);
                    this.mMercAssignmentGroupEntry = new MercAssignmentGroupEntryView(mCodeAccess.GetSubAccess("MercAssignmentGroupEntry").gameObject);
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public RectTransform PlayerManagementGroup
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<RectTransform>("PlayerManagementGroup");
                    }
                }
                
                public PlayerGroupView PlayerGroup
                {
                    get
                    {
                        return this.mPlayerGroup;
                    }
                }
                
                public MercAssignmentGroupEntryView MercAssignmentGroupEntry
                {
                    get
                    {
                        return this.mMercAssignmentGroupEntry;
                    }
                }
                
                /// <summary>
                /// Player row with ready state, id, name and colour behaviour looked up directly,
                /// and four control children created in the constructor.
                /// </summary>
                public class PlayerGroupView : ICodifiedGameObject
                {
                    
                    private CodeAccess mCodeAccess;
                    
                    private ButtonTextView mButtonText;
                    
                    private ToggleTextView mToggleText;
                    
                    private ButtonImageView mButtonImage;
                    
                    private ToggleImageView mToggleImage;
                    
                    /// <summary>
                    /// Resolves ButtonText, ToggleText, ButtonImage and ToggleImage in that order.
                    /// Each child fetches its CodeAccess from the object it is given, so all four
                    /// must exist under this group when the root constructor runs.
                    /// </summary>
                    public PlayerGroupView(GameObject instance)
                    {
                        this.mCodeAccess = instance.GetComponent<CodeAccess>();
                        this.mButtonText = new ButtonTextView(mCodeAccess.GetSubAccess("ButtonText").gameObject);
                        this.mToggleText = new ToggleTextView(mCodeAccess.GetSubAccess("ToggleText").gameObject);
                        this.mButtonImage = new ButtonImageView(mCodeAccess.GetSubAccess("ButtonImage").gameObject);
                        this.mToggleImage = new ToggleImageView(mCodeAccess.GetSubAccess("ToggleImage").gameObject);
                    }

                    public GameObject gameObject
                    {
                        get { return mCodeAccess.gameObject; }
                    }
                    
                    public Image ReadyState
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<Image>("ReadyState");
                        }
                    }
                    
                    /// <summary>
                    /// UserId and UserName are separate keys on the same CodeAccess, both typed
                    /// ITextMeshProUGUIAccess. The key string alone decides which label comes back.
                    /// </summary>
                    public ITextMeshProUGUIAccess UserId
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserId");
                        }
                    }
                    
                    public ITextMeshProUGUIAccess UserName
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserName");
                        }
                    }
                    
                    /// <summary>
                    /// Returns the SetTextColorBehavior keyed "UserColor".
                    /// MercAssignmentGroupEntryView uses the same key and type, and each is
                    /// answered by its own CodeAccess.
                    /// </summary>
                    public SetTextColorBehavior UserColor
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<SetTextColorBehavior>("UserColor");
                        }
                    }
                    
                    public ButtonTextView ButtonText
                    {
                        get
                        {
                            return this.mButtonText;
                        }
                    }
                    
                    public ToggleTextView ToggleText
                    {
                        get
                        {
                            return this.mToggleText;
                        }
                    }
                    
                    public ButtonImageView ButtonImage
                    {
                        get
                        {
                            return this.mButtonImage;
                        }
                    }
                    
                    public ToggleImageView ToggleImage
                    {
                        get
                        {
                            return this.mToggleImage;
                        }
                    }
                    
                    /// <summary>
                    /// Button control with a text label.
                    /// </summary>
                    public class ButtonTextView : ICodifiedGameObject
                    {
                        
                        private CodeAccess mCodeAccess;
                        
                        public ButtonTextView(GameObject instance)
                        {
                            this.mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get { return mCodeAccess.gameObject; }
                        }
                        
                        public JANButton JANButton
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                            }
                        }
                        
                        public ITextMeshProUGUIAccess Text
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Toggle variant with a text label. Checkmark is an Image fetched under its
                    /// own key on the same CodeAccess.
                    /// </summary>
                    public class ToggleTextView : ICodifiedGameObject
                    {
                        
                        private CodeAccess mCodeAccess;
                        
                        public ToggleTextView(GameObject instance)
                        {
                            this.mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get { return mCodeAccess.gameObject; }
                        }
                        
                        public JANToggle JANToggle
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                            }
                        }
                        
                        public ITextMeshProUGUIAccess Text
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                            }
                        }
                        
                        public Image Checkmark
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<Image>("Checkmark");
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Image button. Unlike ButtonTextView, it offers an Image under the key
                    /// "Image" instead of a text label.
                    /// </summary>
                    public class ButtonImageView : ICodifiedGameObject
                    {
                        
                        private CodeAccess mCodeAccess;
                        
                        public ButtonImageView(GameObject instance)
                        {
                            this.mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get { return mCodeAccess.gameObject; }
                        }
                        
                        public JANButton JANButton
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                            }
                        }
                        
                        public Image Image
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<Image>("Image");
                            }
                        }
                    }
                    
                    /// <summary>
                    /// Has two Image properties that differ only by key, "Image" and "Checkmark".
                    /// The generic type is the same, so the string alone selects which component is
                    /// returned.
                    /// </summary>
                    public class ToggleImageView : ICodifiedGameObject
                    {
                        
                        private CodeAccess mCodeAccess;
                        
                        public ToggleImageView(GameObject instance)
                        {
                            this.mCodeAccess = instance.GetComponent<CodeAccess>();
                        }

                        public GameObject gameObject
                        {
                            get { return mCodeAccess.gameObject; }
                        }
                        
                        public JANToggle JANToggle
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                            }
                        }
                        
                        public Image Image
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<Image>("Image");
                            }
                        }
                        
                        public Image Checkmark
                        {
                            get
                            {
                                return this.mCodeAccess.GetComponent<Image>("Checkmark");
                            }
                        }
                    }
                }
                
                /// <summary>
                /// Entry view with an id text, a button, two images, a name text and a colour
                /// behaviour. All of them are direct keyed lookups, and there are no child views.
                /// </summary>
                public class MercAssignmentGroupEntryView : ICodifiedGameObject
                {
                    
                    private CodeAccess mCodeAccess;
                    
                    public MercAssignmentGroupEntryView(GameObject instance)
                    {
                        this.mCodeAccess = instance.GetComponent<CodeAccess>();
                    }

                    public GameObject gameObject
                    {
                        get { return mCodeAccess.gameObject; }
                    }
                    
                    public ITextMeshProUGUIAccess UserId
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("UserId");
                        }
                    }
                    
                    public JANButton JANButton
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                        }
                    }
                    
                    public Image Portrait
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<Image>("Portrait");
                        }
                    }
                    
                    public Image Highlight
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<Image>("Highlight");
                        }
                    }
                    
                    /// <summary>
                    /// The key "MercName_01" must match exactly, including its numeric suffix.
                    /// </summary>
                    public ITextMeshProUGUIAccess MercName_01
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("MercName_01");
                        }
                    }
                    
                    public SetTextColorBehavior UserColor
                    {
                        get
                        {
                            return this.mCodeAccess.GetComponent<SetTextColorBehavior>("UserColor");
                        }
                    }
                }
            }
            
            /// <summary>
            /// Lobby start button, reached through the "StartGameButton" sub-access and exposing a
            /// button control and its label.
            /// </summary>
            public class StartGameButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public StartGameButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
            
            /// <summary>
            /// Lobby leave button, with the same two keyed lookups as the start button.
            /// </summary>
            public class LeaveGameButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public LeaveGameButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
        }
        
        /// <summary>
        /// Difficulty screen with a Title lookup and six children: three difficulty toggles, a
        /// skip-tutorial toggle, and start and back buttons.
        /// </summary>
        public class DifficultySelectionView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private EasyView mEasy;
            
            private NormalView mNormal;
            
            private HardView mHard;
            
            private SkipTutorialView mSkipTutorial;
            
            private StartButtonView mStartButton;
            
            private BackButtonView mBackButton;
            
            /// <summary>
            /// All six sub-accesses are resolved here in declaration order, so the screen's objects
            /// must exist when the root constructor runs, even if the screen is not shown yet.
            /// </summary>
            public DifficultySelectionView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                this.mEasy = new EasyView(mCodeAccess.GetSubAccess("Easy").gameObject);
                this.mNormal = new NormalView(mCodeAccess.GetSubAccess("Normal").gameObject);
                this.mHard = new HardView(mCodeAccess.GetSubAccess("Hard").gameObject);
                this.mSkipTutorial = new SkipTutorialView(mCodeAccess.GetSubAccess("SkipTutorial").gameObject);
                this.mStartButton = new StartButtonView(mCodeAccess.GetSubAccess("StartButton").gameObject);
                // Binds DifficultySelectionView.BackButtonView. Inside this class the simple name
                // resolves to its own nested type, which adds UIEventHandlers to the button and
                // label.
                this.mBackButton = new BackButtonView(mCodeAccess.GetSubAccess("BackButton").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public ITextMeshProUGUIAccess Title
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
                }
            }
            
            public EasyView Easy
            {
                get
                {
                    return this.mEasy;
                }
            }
            
            public NormalView Normal
            {
                get
                {
                    return this.mNormal;
                }
            }
            
            public HardView Hard
            {
                get
                {
                    return this.mHard;
                }
            }
            
            public SkipTutorialView SkipTutorial
            {
                get
                {
                    return this.mSkipTutorial;
                }
            }
            
            public StartButtonView StartButton
            {
                get
                {
                    return this.mStartButton;
                }
            }
            
            public BackButtonView BackButton
            {
                get
                {
                    return this.mBackButton;
                }
            }
            
            /// <summary>
            /// Easy, Normal and Hard use the same three keys but are separate classes. Nothing here
            /// groups them, so a caller has to read the Easy, Normal and Hard properties one by
            /// one.
            /// </summary>
            public class EasyView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public EasyView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANToggle JANToggle
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                    }
                }
                
                /// <summary>
                /// Typed by its class and found by key. The three difficulty toggles, SkipTutorial,
                /// and this screen's start and back buttons each expose one, while the main-menu,
                /// multiplayer and lobby buttons do not.
                /// </summary>
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
                
                /// <summary>
                /// These toggles key their label as "Name", whereas SkipTutorial and the buttons
                /// use "Text".
                /// </summary>
                public ITextMeshProUGUIAccess Name
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
                    }
                }
            }
            
            public class NormalView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public NormalView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANToggle JANToggle
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                    }
                }
                
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
                
                public ITextMeshProUGUIAccess Name
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
                    }
                }
            }
            
            public class HardView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public HardView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANToggle JANToggle
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                    }
                }
                
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
                
                public ITextMeshProUGUIAccess Name
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
                    }
                }
            }
            
            /// <summary>
            /// Toggle with a label, a checkmark image and UIEventHandlers, each behind its own key
            /// on this child's CodeAccess.
            /// </summary>
            public class SkipTutorialView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public SkipTutorialView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANToggle JANToggle
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANToggle>("JANToggle");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
                
                public Image Checkmark
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<Image>("Checkmark");
                    }
                }
                
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
            }
            
            /// <summary>
            /// Start button of the difficulty screen. It exposes UIEventHandlers alongside the
            /// button control and its label.
            /// </summary>
            public class StartButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public StartButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
                
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
            }
            
            /// <summary>
            /// Back button of the difficulty screen. It is a different type from
            /// MultiplayerPanelView.BackButtonView even though both classes share this name.
            /// </summary>
            public class BackButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public BackButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
                
                public UIEventHandlers UIEventHandlers
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
                    }
                }
            }
        }
        
        /// <summary>
        /// Matchmaking panel with two texts, a generic component, a glyph anchor and one stored
        /// child, the cancel button.
        /// </summary>
        public class MatchmakingPanelView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            private CancelButtonView mCancelButton;
            
            public MatchmakingPanelView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
                this.mCancelButton = new CancelButtonView(mCodeAccess.GetSubAccess("CancelButton").gameObject);
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public ITextMeshProUGUIAccess Message
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Message");
                }
            }
            
            /// <summary>
            /// Message and TipMessage are separate keys of the same type, so only the strings tell
            /// them apart.
            /// </summary>
            public ITextMeshProUGUIAccess TipMessage
            {
                get
                {
                    return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("TipMessage");
                }
            }
            
            /// <summary>
            /// Typed as plain Component, so callers get only base Component members such as
            /// gameObject and transform, and must cast to reach anything more specific.
            /// </summary>
            public Component LoadingAnimation
            {
                get
                {
                    return this.mCodeAccess.GetComponent<Component>("LoadingAnimation");
                }
            }
            
            public RectTransform GlyphsAnchor
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RectTransform>("GlyphsAnchor");
                }
            }
            
            public CancelButtonView CancelButton
            {
                get
                {
                    return this.mCancelButton;
                }
            }
            
            /// <summary>
            /// Cancel button of the matchmaking panel, with a button control and a label.
            /// </summary>
            public class CancelButtonView : ICodifiedGameObject
            {
                
                private CodeAccess mCodeAccess;
                
                public CancelButtonView(GameObject instance)
                {
                    this.mCodeAccess = instance.GetComponent<CodeAccess>();
                }

                public GameObject gameObject
                {
                    get { return mCodeAccess.gameObject; }
                }
                
                public JANButton JANButton
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<JANButton>("JANButton");
                    }
                }
                
                public ITextMeshProUGUIAccess Text
                {
                    get
                    {
                        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
                    }
                }
            }
        }
        
        /// <summary>
        /// Intro panel exposing a RawImage and a VideoPlayer, each found by key when read. This
        /// view does not connect the two components to each other.
        /// </summary>
        public class GameIntroPanelView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            public GameIntroPanelView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
            
            public RawImage TargetImage
            {
                get
                {
                    return this.mCodeAccess.GetComponent<RawImage>("TargetImage");
                }
            }
            
            public VideoPlayer VideoPlayer
            {
                get
                {
                    return this.mCodeAccess.GetComponent<VideoPlayer>("VideoPlayer");
                }
            }
        }
        
        /// <summary>
        /// Gives access only to the credits object itself. It keeps a CodeAccess but offers no
        /// keyed lookups through it.
        /// </summary>
        public class CreditsView : ICodifiedGameObject
        {
            
            private CodeAccess mCodeAccess;
            
            public CreditsView(GameObject instance)
            {
                this.mCodeAccess = instance.GetComponent<CodeAccess>();
            }

            public GameObject gameObject
            {
                get { return mCodeAccess.gameObject; }
            }
        }
    }
}
