/*
 * Wraps the options menu root from UI/MainMenu/OptionsPanel and its five buttons: video, graphics,
 * audio, gameplay and back. Each button has its own nested view that holds a JANButton and a text
 * label. The constructor builds each nested view once, from the sub access that the panel's
 * CodeAccess returns for that button's key. The panel itself exposes only its GameObject and these
 * cached child views, while each child's component properties query its own CodeAccess on every
 * read.
 */
using System;
using UnityEngine;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class OptionsPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		/// <summary>
		/// View over the video button child. The JANButton key differs between the child views, but
		/// each one uses the key Text for its label, which works because each lookup goes to the
		/// child's own CodeAccess.
		/// </summary>
		public class VideoButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public JANButton VideoButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("VideoButton");
				}
			}

			public ITextMeshProUGUIAccess Text
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
				}
			}

			public VideoButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same layout as VideoButtonView, with the key GraphicsButton for its button.
		/// </summary>
		public class GraphicsButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public JANButton GraphicsButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("GraphicsButton");
				}
			}

			public ITextMeshProUGUIAccess Text
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
				}
			}

			public GraphicsButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same layout, with the key AudioButton.
		/// </summary>
		public class AudioButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public JANButton AudioButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("AudioButton");
				}
			}

			public ITextMeshProUGUIAccess Text
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
				}
			}

			public AudioButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same layout, with the key GameplayButton.
		/// </summary>
		public class GameplayButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public JANButton GameplayButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("GameplayButton");
				}
			}

			public ITextMeshProUGUIAccess Text
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
				}
			}

			public GameplayButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same layout, with the key BackButton.
		/// </summary>
		public class BackButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public JANButton BackButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("BackButton");
				}
			}

			public ITextMeshProUGUIAccess Text
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
				}
			}

			public BackButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		private CodeAccess mCodeAccess;

		/// <summary>
		/// Set only in the constructor, so each getter below returns the same child view every
		/// time.
		/// </summary>
		private OptionsPanelView.VideoButtonView mVideoButton;

		private OptionsPanelView.GraphicsButtonView mGraphicsButton;

		private OptionsPanelView.AudioButtonView mAudioButton;

		private OptionsPanelView.GameplayButtonView mGameplayButton;

		private OptionsPanelView.BackButtonView mBackButton;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public OptionsPanelView.VideoButtonView VideoButton
		{
			get
			{
				return this.mVideoButton;
			}
		}

		public OptionsPanelView.GraphicsButtonView GraphicsButton
		{
			get
			{
				return this.mGraphicsButton;
			}
		}

		public OptionsPanelView.AudioButtonView AudioButton
		{
			get
			{
				return this.mAudioButton;
			}
		}

		public OptionsPanelView.GameplayButtonView GameplayButton
		{
			get
			{
				return this.mGameplayButton;
			}
		}

		public OptionsPanelView.BackButtonView BackButton
		{
			get
			{
				return this.mBackButton;
			}
		}

		/// <summary>
		/// Wraps an existing panel object; the caller passes the root that carries CodeAccess, not
		/// one of the button children.
		/// </summary>
		public OptionsPanelView(GameObject instance)
		{
			// Assigned first because all five child lookups below go through it.
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
			// Each child view receives the GameObject that the sub access reports and looks up a
			// CodeAccess on it again, so that child needs its own CodeAccess component.
			this.mVideoButton = new OptionsPanelView.VideoButtonView(this.mCodeAccess.GetSubAccess("VideoButton").gameObject);
			this.mGraphicsButton = new OptionsPanelView.GraphicsButtonView(this.mCodeAccess.GetSubAccess("GraphicsButton").gameObject);
			this.mAudioButton = new OptionsPanelView.AudioButtonView(this.mCodeAccess.GetSubAccess("AudioButton").gameObject);
			this.mGameplayButton = new OptionsPanelView.GameplayButtonView(this.mCodeAccess.GetSubAccess("GameplayButton").gameObject);
			this.mBackButton = new OptionsPanelView.BackButtonView(this.mCodeAccess.GetSubAccess("BackButton").gameObject);
		}

		/// <summary>
		/// Clones the prefab, after which the instance constructor builds all five child views at
		/// once.
		/// </summary>
		public OptionsPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/OptionsPanel")))
		{
		}
	}
}
