/*
 * Wraps the options overlay prefab in a two-level tree of typed views. The overlay holds a
 * navigation component and one options panel, and the panel holds ten child views for its buttons,
 * separator and build revision label. Construction runs top down: the overlay constructor builds
 * the panel view from the "OptionsPanel" sub-access, and the panel constructor builds every child
 * from its own sub-accesses. All of those objects must therefore exist and carry a CodeAccess when
 * the overlay is created. Child views are built once and cached in fields, while leaf components
 * such as JANButton and Text are fetched by key on each read.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.UnityCommons.Input.UINavigation;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 108

namespace RENSAREN.Client.UserInterface
{

    public class OptionsOverlayPanelView : ICodifiedGameObject, ICodifiedPrefab {  


		/// <summary>
		/// Groups the options menu entries; its constructor is the only place the child views are
		/// created, so the properties below return the same instances for the life of this view.
		/// </summary>
		public class OptionsPanelView : ICodifiedGameObject {  


			private CodeAccess mCodeAccess;


			

			/// <summary>
			/// The load, save, restart, settings, back-to-main-menu, close and leave-map views all
			/// expose the same JANButton and Text pair; only MultiplayerButtonView adds a third
			/// member.
			/// </summary>
			public class LoadButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				/// <summary>
				/// Expects the load button object itself, whose CodeAccess must answer the
				/// "JANButton" and "Text" keys used below.
				/// </summary>
				public LoadButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                /// <summary>
                /// Not cached, so every read repeats the keyed lookup through this button's own
                /// CodeAccess.
                /// </summary>
                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			public class SaveButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public SaveButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			public class RestartButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public RestartButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			public class SettingsButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public SettingsButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			/// <summary>
			/// This is the only button view with an extra member, GlyphAnchor, a RectTransform
			/// found under its own key.
			/// </summary>
			public class MultiplayerButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public MultiplayerButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }

                public RectTransform GlyphAnchor {
                    get { return mCodeAccess.GetComponent<RectTransform>("GlyphAnchor"); }
                }
			}

			public class BackToMainMenuButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public BackToMainMenuButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			public class CloseButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public CloseButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			/// <summary>
			/// Exposes nothing but its GameObject, so callers can reach the separator only as a
			/// whole object, for example to set it active or inactive.
			/// </summary>
			public class SeparatorView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public SeparatorView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}
			}

			public class LeaveMapButtonView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public LeaveMapButtonView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public JANButton JANButton {
                    get { return mCodeAccess.GetComponent<JANButton>("JANButton"); }
                }

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}

			/// <summary>
			/// Holds only a text label and no JANButton, so this view offers nothing to click.
			/// </summary>
			public class BuildRevisionView : ICodifiedGameObject {  


				private CodeAccess mCodeAccess;


				
				public BuildRevisionView(GameObject instance) {
				  mCodeAccess = instance.GetComponent<CodeAccess>();

				}



				public GameObject gameObject {
				  get { return mCodeAccess.gameObject; }
				}

                public ITextMeshProUGUIAccess Text {
                    get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
                }
			}


			/// <summary>
			/// Each of these fields is assigned once in the constructor and never reassigned in
			/// this class, so the matching properties always return these cached wrappers.
			/// </summary>
			private LoadButtonView mLoadButton;

			private SaveButtonView mSaveButton;

			private RestartButtonView mRestartButton;

			private SettingsButtonView mSettingsButton;

			private MultiplayerButtonView mMultiplayerButton;

			private BackToMainMenuButtonView mBackToMainMenuButton;

			private CloseButtonView mCloseButton;

			private SeparatorView mSeparator;

			private LeaveMapButtonView mLeaveMapButton;

			private BuildRevisionView mBuildRevision;


			
			/// <summary>
			/// The ten sub-access lookups run in field order; if any of them throws, construction
			/// stops at that line and the later fields stay unset.
			/// </summary>
			public OptionsPanelView(GameObject instance) {
				mCodeAccess = instance.GetComponent<CodeAccess>();
			  
				mLoadButton = new LoadButtonView(mCodeAccess.GetSubAccess("LoadButton").gameObject);
				mSaveButton = new SaveButtonView(mCodeAccess.GetSubAccess("SaveButton").gameObject);
				mRestartButton = new RestartButtonView(mCodeAccess.GetSubAccess("RestartButton").gameObject);
				mSettingsButton = new SettingsButtonView(mCodeAccess.GetSubAccess("SettingsButton").gameObject);
				mMultiplayerButton = new MultiplayerButtonView(mCodeAccess.GetSubAccess("MultiplayerButton").gameObject);
				mBackToMainMenuButton = new BackToMainMenuButtonView(mCodeAccess.GetSubAccess("BackToMainMenuButton").gameObject);
				mCloseButton = new CloseButtonView(mCodeAccess.GetSubAccess("CloseButton").gameObject);
				mSeparator = new SeparatorView(mCodeAccess.GetSubAccess("Separator").gameObject);
				mLeaveMapButton = new LeaveMapButtonView(mCodeAccess.GetSubAccess("LeaveMapButton").gameObject);
				mBuildRevision = new BuildRevisionView(mCodeAccess.GetSubAccess("BuildRevision").gameObject);

			}



			public GameObject gameObject {
			  get { return mCodeAccess.gameObject; }
			}

            public LoadButtonView LoadButton {
                get { return mLoadButton; }
            }

            public SaveButtonView SaveButton {
                get { return mSaveButton; }
            }

            public RestartButtonView RestartButton {
                get { return mRestartButton; }
            }

            public SettingsButtonView SettingsButton {
                get { return mSettingsButton; }
            }

            public MultiplayerButtonView MultiplayerButton {
                get { return mMultiplayerButton; }
            }

            public BackToMainMenuButtonView BackToMainMenuButton {
                get { return mBackToMainMenuButton; }
            }

            public CloseButtonView CloseButton {
                get { return mCloseButton; }
            }

            public SeparatorView Separator {
                get { return mSeparator; }
            }

            public LeaveMapButtonView LeaveMapButton {
                get { return mLeaveMapButton; }
            }

            public BuildRevisionView BuildRevision {
                get { return mBuildRevision; }
            }
		}





		private CodeAccess mCodeAccess;

        /// <summary>
        /// This is the only cached view at the overlay level, and it is created once by the
        /// GameObject constructor.
        /// </summary>
        private OptionsPanelView mOptionsPanel;


        /// <summary>
        /// Instantiates a new copy of "UI/OptionsOverlayPanel" and builds the whole view tree from
        /// it in one pass.
        /// </summary>
        public OptionsOverlayPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/OptionsOverlayPanel"))) { }


        /// <summary>
        /// mCodeAccess has to be assigned first, because the panel view is derived from its
        /// "OptionsPanel" sub-access in the next statement.
        /// </summary>
        public OptionsOverlayPanelView(GameObject instance) {
            mCodeAccess = instance.GetComponent<CodeAccess>();

            mOptionsPanel = new OptionsPanelView(mCodeAccess.GetSubAccess("OptionsPanel").gameObject);
        }



		public GameObject gameObject {
		  get { return mCodeAccess.gameObject; }
		}

        /// <summary>
        /// Fetched anew on each read from the overlay's own CodeAccess, not from the options
        /// panel's.
        /// </summary>
        public DefaultUiNavigationComponent DefaultUiNavigationComponent {
            get { return mCodeAccess.GetComponent<DefaultUiNavigationComponent>("DefaultUiNavigationComponent"); }
        }

        public OptionsPanelView OptionsPanel {
            get { return mOptionsPanel; }
        }
	}
}
