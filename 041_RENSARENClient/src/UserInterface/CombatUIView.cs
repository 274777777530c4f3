/*
 * Gives typed access to the combat scene's UI. The constructor gathers the CodeAccess components
 * found under the scene's root objects into a dictionary keyed by name. It then builds one view
 * object for each of fifteen named panels from that dictionary. Views with children, such as the
 * skill bar, the enemies panel and the battle-end overlay, build those child views in their own
 * constructors, so the whole tree exists once CombatUIView is created. Leaf members such as texts,
 * buttons and tweens are fetched by name through the CodeAccess each time they are read.
 * Scene.GetRootGameObjects needs a loaded scene, so construct this only after the scene has
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using RENSAREN.Client.UserInterface;
using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.UnityCommons.LevelDesignScripts;
using JANButton = Dalvevio.Unity.UnityUI.JANButton;
using LoopBlinkTween = Dalvevio.Unity.UnityUI.LoopBlinkTween;
using UIEventHandlers = Dalvevio.Unity.UnityUI.UIEventHandlers;
using DefaultUiNavigationComponent = RENSAREN.UnityCommons.Input.UINavigation.DefaultUiNavigationComponent;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Holds one view per top-level panel. Nothing is looked up again after construction, so every
	/// panel must already be in the scene when this is built.
	/// </summary>
	public class CombatUIView : Codify.ICodifiedScene
	{
		/// <summary>
		/// Each field is assigned once in the constructor and never reassigned afterwards.
		/// </summary>
		private TurnIndicatorPanelView mTurnIndicatorPanel;
		private EntityMarkerPanelView mEntityMarkerPanel;
		private TargetSkillCostPanelView mTargetSkillCostPanel;
		private MenuBarPanelView mMenuBarPanel;
		private SquadPanelView mSquadPanel;
		private SkillbarPanelView mSkillbarPanel;
		private EnemiesPanelView mEnemiesPanel;
		private ObjectivesPanelView mObjectivesPanel;
		private WeaponPanelView mWeaponPanel;
		private FloatingTextPanelView mFloatingTextPanel;
		private TooltipAnchorView mTooltipAnchor;
		private InventoryGlyphAnchorView mInventoryGlyphAnchor;
		private SplitItemScreenView mSplitItemScreen;
		private InputActionInfoPanelView mInputActionInfoPanel;
		private BattleEndOverlayPanelView mBattleEndOverlayPanel;

		public CombatUIView(Scene scene)
		{
			// Keys are the CodeAccess component names, which in Unity are their game object names,
			// pooled across all roots. Two CodeAccess objects with the same name anywhere among
			// the roots make Add throw ArgumentException.
			var codeAccesses = new Dictionary<string, Codify.CodeAccess>();
			var tmpComponents = new List<Codify.CodeAccess>();
			foreach (var go in scene.GetRootGameObjects())
			{
				// The buffer is reused for every root. Clearing it here keeps the previous root's
				// components from being added a second time, which would throw on the duplicate
				// key.
				tmpComponents.Clear();
				Codify.Utilities.FindImmediateCodeAccessComponents(go.transform, tmpComponents);
				foreach (var component in tmpComponents)
				{
					codeAccesses.Add(component.name, component);
				}
			}

			// Each panel is fetched by its exact name. A missing name throws KeyNotFoundException
			// and aborts construction, while CodeAccess entries not named here are ignored. For
			// example, renaming the SquadPanel object in the scene makes this constructor throw at
			// the SquadPanel line.
			mTurnIndicatorPanel = new TurnIndicatorPanelView(codeAccesses["TurnIndicatorPanel"].gameObject);
			mEntityMarkerPanel = new EntityMarkerPanelView(codeAccesses["EntityMarkerPanel"].gameObject);
			mTargetSkillCostPanel = new TargetSkillCostPanelView(codeAccesses["TargetSkillCostPanel"].gameObject);
			mMenuBarPanel = new MenuBarPanelView(codeAccesses["MenuBarPanel"].gameObject);
			mSquadPanel = new SquadPanelView(codeAccesses["SquadPanel"].gameObject);
			mSkillbarPanel = new SkillbarPanelView(codeAccesses["SkillbarPanel"].gameObject);
			mEnemiesPanel = new EnemiesPanelView(codeAccesses["EnemiesPanel"].gameObject);
			mObjectivesPanel = new ObjectivesPanelView(codeAccesses["ObjectivesPanel"].gameObject);
			mWeaponPanel = new WeaponPanelView(codeAccesses["WeaponPanel"].gameObject);
			mFloatingTextPanel = new FloatingTextPanelView(codeAccesses["FloatingTextPanel"].gameObject);
			mTooltipAnchor = new TooltipAnchorView(codeAccesses["TooltipAnchor"].gameObject);
			mInventoryGlyphAnchor = new InventoryGlyphAnchorView(codeAccesses["InventoryGlyphAnchor"].gameObject);
			mSplitItemScreen = new SplitItemScreenView(codeAccesses["SplitItemScreen"].gameObject);
			mInputActionInfoPanel = new InputActionInfoPanelView(codeAccesses["InputActionInfoPanel"].gameObject);
			mBattleEndOverlayPanel = new BattleEndOverlayPanelView(codeAccesses["BattleEndOverlayPanel"].gameObject);
		}

		/// <summary>
		/// The panel properties have no setters and return the instances built in the constructor,
		/// so all callers share the same view objects.
		/// </summary>
		public TurnIndicatorPanelView TurnIndicatorPanel {
			get { return mTurnIndicatorPanel; }
		}

		public EntityMarkerPanelView EntityMarkerPanel {
			get { return mEntityMarkerPanel; }
		}

		public TargetSkillCostPanelView TargetSkillCostPanel {
			get { return mTargetSkillCostPanel; }
		}

		public MenuBarPanelView MenuBarPanel {
			get { return mMenuBarPanel; }
		}

		public SquadPanelView SquadPanel {
			get { return mSquadPanel; }
		}

		public SkillbarPanelView SkillbarPanel {
			get { return mSkillbarPanel; }
		}

		public EnemiesPanelView EnemiesPanel {
			get { return mEnemiesPanel; }
		}

		public ObjectivesPanelView ObjectivesPanel {
			get { return mObjectivesPanel; }
		}

		public WeaponPanelView WeaponPanel {
			get { return mWeaponPanel; }
		}

		public FloatingTextPanelView FloatingTextPanel {
			get { return mFloatingTextPanel; }
		}

		public TooltipAnchorView TooltipAnchor {
			get { return mTooltipAnchor; }
		}

		public InventoryGlyphAnchorView InventoryGlyphAnchor {
			get { return mInventoryGlyphAnchor; }
		}

		public SplitItemScreenView SplitItemScreen {
			get { return mSplitItemScreen; }
		}

		public InputActionInfoPanelView InputActionInfoPanel {
			get { return mInputActionInfoPanel; }
		}

		public BattleEndOverlayPanelView BattleEndOverlayPanel {
			get { return mBattleEndOverlayPanel; }
		}

		#region Complex Types

		/// <summary>
		/// Wraps the turn indicator's CodeAccess and exposes only its text.
		/// </summary>
		public class TurnIndicatorPanelView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public TurnIndicatorPanelView(GameObject instance)
			{
				// Unity's GetComponent returns null when the object has no CodeAccess, and every
				// member below then fails on first use rather than here.
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			/// <summary>
			/// This is the object passed to the constructor, because the CodeAccess was taken from
			/// it.
			/// </summary>
			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			/// <summary>
			/// The text is resolved through the CodeAccess by the name "Text" on each read and is
			/// not stored in a field.
			/// </summary>
			public ITextMeshProUGUIAccess Text { get {
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}}

		}

		/// <summary>
		/// Exposes only the skill list view, which is built once from the "Skills" sub-access.
		/// </summary>
		public class SkillbarPanelView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			private SkillsView mSkills;
			public SkillbarPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
				// Because the child is resolved here, a problem finding "Skills" surfaces while
				// CombatUIView is being built, not when Skills is first read.
				mSkills = new SkillsView(mCodeAccess.GetSubAccess("Skills").gameObject);
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public SkillsView Skills { get {
				return mSkills;
			}}

		}

		/// <summary>
		/// Holds exactly one EntryView, created from the "Entry" sub-access during construction.
		/// </summary>
		public class EnemiesPanelView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			private EntryView mEntry;
			public EnemiesPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
				mEntry = new EntryView(mCodeAccess.GetSubAccess("Entry").gameObject);
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public EntryView Entry { get {
				return mEntry;
			}}

			/// <summary>
			/// Gathers one enemy entry's portrait, health text, canvas group, event handlers,
			/// button and blink tween. Each is looked up under its own name on every read.
			/// </summary>
			public class EntryView : Codify.ICodifiedGameObject
			{
				private Codify.CodeAccess mCodeAccess;
				public EntryView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
				}

				public GameObject gameObject { get {
					return mCodeAccess.gameObject;
				}}

				public Image Portrait { get {
					return mCodeAccess.GetComponent<Image>("Portrait");
				}}

				public ITextMeshProUGUIAccess Healthpoints { get {
					return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Healthpoints");
				}}

				public CanvasGroup CanvasGroup { get {
					return mCodeAccess.GetComponent<CanvasGroup>("CanvasGroup");
				}}

				public UIEventHandlers UIEventHandlers { get {
					return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
				}}

				public Button Button { get {
					return mCodeAccess.GetComponent<Button>("Button");
				}}

				public LoopBlinkTween BlinkTween { get {
					return mCodeAccess.GetComponent<LoopBlinkTween>("BlinkTween");
				}}

			}
		}

		/// <summary>
		/// Exposes the anchor transform, the text and the controller for floating text, each
		/// fetched by name when read.
		/// </summary>
		public class FloatingTextPanelView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public FloatingTextPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public UIRectAnchorTransform UIRectAnchorTransform { get {
				return mCodeAccess.GetComponent<UIRectAnchorTransform>("UIRectAnchorTransform");
			}}

			public ITextMeshProUGUIAccess FloatingText { get {
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("FloatingText");
			}}

			public FloatingTextController FloatingTextController { get {
				return mCodeAccess.GetComponent<FloatingTextController>("FloatingTextController");
			}}

		}

		/// <summary>
		/// Exposes only the anchor's RectTransform. InventoryGlyphAnchorView below has the same
		/// shape but wraps a different scene object.
		/// </summary>
		public class TooltipAnchorView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public TooltipAnchorView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public RectTransform RectTransform { get {
				return mCodeAccess.GetComponent<RectTransform>("RectTransform");
			}}

		}

		public class InventoryGlyphAnchorView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			public InventoryGlyphAnchorView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public RectTransform RectTransform { get {
				return mCodeAccess.GetComponent<RectTransform>("RectTransform");
			}}

		}

		/// <summary>
		/// Splits the battle-end overlay into a defeat panel and a victory message, both created in
		/// the constructor. It also exposes a navigation component that is fetched by name when
		/// read.
		/// </summary>
		public class BattleEndOverlayPanelView : Codify.ICodifiedGameObject
		{
			private Codify.CodeAccess mCodeAccess;
			private BattleEndDefeatPanelView mBattleEndDefeatPanel;
			private VictoryMessageView mVictoryMessage;
			public BattleEndOverlayPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
				// The defeat panel is built first and builds its own four children. A failure in
				// any of them therefore stops the overlay before the victory message is created.
				mBattleEndDefeatPanel = new BattleEndDefeatPanelView(mCodeAccess.GetSubAccess("BattleEndDefeatPanel").gameObject);
				mVictoryMessage = new VictoryMessageView(mCodeAccess.GetSubAccess("VictoryMessage").gameObject);
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}

			public DefaultUiNavigationComponent DefaultUiNavigationComponent { get {
				return mCodeAccess.GetComponent<DefaultUiNavigationComponent>("DefaultUiNavigationComponent");
			}}

			/// <summary>
			/// Both sub-panel properties return the objects built in the constructor, never new
			/// ones.
			/// </summary>
			public BattleEndDefeatPanelView BattleEndDefeatPanel {
				get { return mBattleEndDefeatPanel; }
			}

			public VictoryMessageView VictoryMessage {
				get { return mVictoryMessage; }
			}

			#region Subscene Types

			/// <summary>
			/// Groups the defeat text and three buttons. All four child views are created eagerly
			/// from sub-accesses with matching names.
			/// </summary>
			public class BattleEndDefeatPanelView : Codify.ICodifiedGameObject
			{
				private Codify.CodeAccess mCodeAccess;
				private DefeatTextView mDefeatText;
				private RestartLevelButtonView mRestartLevelButton;
				private LoadButtonView mLoadButton;
				private BackToMainMenuButtonView mBackToMainMenuButton;
				public BattleEndDefeatPanelView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
					mDefeatText = new DefeatTextView(mCodeAccess.GetSubAccess("DefeatText").gameObject);
					mRestartLevelButton = new RestartLevelButtonView(mCodeAccess.GetSubAccess("RestartLevelButton").gameObject);
					mLoadButton = new LoadButtonView(mCodeAccess.GetSubAccess("LoadButton").gameObject);
					mBackToMainMenuButton = new BackToMainMenuButtonView(mCodeAccess.GetSubAccess("BackToMainMenuButton").gameObject);
				}

				public GameObject gameObject { get {
					return mCodeAccess.gameObject;
				}}

				public DefeatTextView DefeatText {
					get { return mDefeatText; }
				}

				public RestartLevelButtonView RestartLevelButton {
					get { return mRestartLevelButton; }
				}

				public LoadButtonView LoadButton {
					get { return mLoadButton; }
				}

				public BackToMainMenuButtonView BackToMainMenuButton {
					get { return mBackToMainMenuButton; }
				}

				#region Complex Types

				public class DefeatTextView : Codify.ICodifiedGameObject
				{
					private Codify.CodeAccess mCodeAccess;
					public DefeatTextView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
					}

					public GameObject gameObject { get {
						return mCodeAccess.gameObject;
					}}

					public ITextMeshProUGUIAccess Text { get {
						return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
					}}

				}

				/// <summary>
				/// The three button views share one shape, a JANButton and a Text, and differ only
				/// in which sub-access they wrap.
				/// </summary>
				public class RestartLevelButtonView : Codify.ICodifiedGameObject
				{
					private Codify.CodeAccess mCodeAccess;
					public RestartLevelButtonView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
					}

					public GameObject gameObject { get {
						return mCodeAccess.gameObject;
					}}

					public JANButton JANButton { get {
						return mCodeAccess.GetComponent<JANButton>("JANButton");
					}}

					public ITextMeshProUGUIAccess Text { get {
						return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
					}}

				}

				public class LoadButtonView : Codify.ICodifiedGameObject
				{
					private Codify.CodeAccess mCodeAccess;
					public LoadButtonView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
					}

					public GameObject gameObject { get {
						return mCodeAccess.gameObject;
					}}

					public JANButton JANButton { get {
						return mCodeAccess.GetComponent<JANButton>("JANButton");
					}}

					public ITextMeshProUGUIAccess Text { get {
						return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
					}}

				}

				public class BackToMainMenuButtonView : Codify.ICodifiedGameObject
				{
					private Codify.CodeAccess mCodeAccess;
					public BackToMainMenuButtonView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
					}

					public GameObject gameObject { get {
						return mCodeAccess.gameObject;
					}}

					public JANButton JANButton { get {
						return mCodeAccess.GetComponent<JANButton>("JANButton");
					}}

					public ITextMeshProUGUIAccess Text { get {
						return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
					}}

				}
				#endregion
			}

			/// <summary>
			/// Exposes only the victory message text, fetched by the name "Message".
			/// </summary>
			public class VictoryMessageView : Codify.ICodifiedGameObject
			{
				private Codify.CodeAccess mCodeAccess;
				public VictoryMessageView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
				}

				public GameObject gameObject { get {
					return mCodeAccess.gameObject;
				}}

				public ITextMeshProUGUIAccess Message { get {
					return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Message");
				}}

			}
			#endregion
		}
		#endregion
	}
}
