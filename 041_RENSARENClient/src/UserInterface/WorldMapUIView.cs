/*
 * Maps a loaded Unity scene's UI hierarchy onto a tree of typed wrapper objects, so gameplay code
 * can reach panels, text fields, images, toggles and anchors through properties instead of
 * searching the scene. The root constructor scans the scene's root GameObjects for CodeAccess
 * components, indexes them by object name, and hands each named object to a nested view class.
 * Each view class defined here takes the CodeAccess on its own GameObject and builds its child
 * views at once through GetSubAccess, keeping them in fields. Leaf components such as text,
 * RectTransforms, CanvasGroups and Toggles are looked up by name each time their property is read.
 * The whole tree is built in one pass inside the constructor, and no field is reassigned
 * afterwards.
 */
using System.Collections.Generic;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Root of the wrapper tree for one scene. Build it once the scene is loaded, because the
	/// constructor reads the scene's root objects immediately.
	/// </summary>
	public class WorldMapUIView : ICodifiedScene
	{
		/// <summary>
		/// Each top-level field holds a wrapper created once in the constructor and exposed
		/// read-only by a property of the same name. Nothing here replaces it later.
		/// </summary>
		private WorldMapPanelView mWorldMapPanel;
		private TurnIndicatorPanelView mTurnIndicatorPanel;
		private MenuBarPanelView mMenuBarPanel;
		private SkillbarPanelView mSkillbarPanel;
		private SquadPanelView mSquadPanel;
		private NodeInventoryAnchorView mNodeInventoryAnchor;
		private NodeInformationPanelView mNodeInformationPanel;
		private RebelPanelView mRebelPanel;
		private MetaSkillPanelView mMetaSkillPanel;
		private MetaSkillTargetSelectionPanelView mMetaSkillTargetSelectionPanel;
		private TooltipAnchorView mTooltipAnchor;
		private WorldMapActionPanelView mWorldMapActionPanel;
		private EndRestingActionPanelView mEndRestingActionPanel;
		private GlyphAnchorView mGlyphAnchor;
		private SplitItemScreenView mSplitItemScreen;
		private RebelTitleTextView mRebelTitleText;
		private RebelMenuActionPanelView mRebelMenuActionPanel;
		private InputActionInfoPanelView mInputActionInfoPanel;

		/// <summary>
		/// Works in two phases: first every root object is scanned into a name index, then each
		/// panel is looked up by name. A panel can therefore sit under any root, in any order.
		/// </summary>
		public WorldMapUIView(Scene scene)
		{
			// Keys are CodeAccess object names, so names must be unique across all roots together.
			// Dictionary.Add throws ArgumentException when it meets a second object named, for
			// example, "TooltipAnchor", and the constructor aborts.
			Dictionary<string, CodeAccess> codeAccesses = new Dictionary<string, CodeAccess>();
			// One list is reused for every root to avoid allocating a new one per root object.
			List<CodeAccess> nodeCodeAccess = new List<CodeAccess>();
			foreach (GameObject go in scene.GetRootGameObjects())
			{
				// Clearing is required because the utility writes into the list it is given.
				// Without this, the previous root's entries would be added again, and Add would
				// throw on the duplicate keys.
				nodeCodeAccess.Clear();
				Codify.Utilities.FindImmediateCodeAccessComponents(go.transform, nodeCodeAccess);
				foreach (CodeAccess codeAccess in nodeCodeAccess)
				{
					// Only the name is kept as key. Two CodeAccess objects under different roots
					// but with the same name still collide.
					codeAccesses.Add(codeAccess.name, codeAccess);
				}
			}
			// Each indexer read throws KeyNotFoundException if the scene has no CodeAccess of that
			// name. Construction then stops at that line: fields assigned above it are set, those
			// below stay null, and the caller gets the exception, not a partly usable object.
			mWorldMapPanel = new WorldMapPanelView(codeAccesses["WorldMapPanel"].gameObject);
			mTurnIndicatorPanel = new TurnIndicatorPanelView(codeAccesses["TurnIndicatorPanel"].gameObject);
			mMenuBarPanel = new MenuBarPanelView(codeAccesses["MenuBarPanel"].gameObject);
			mSkillbarPanel = new SkillbarPanelView(codeAccesses["SkillbarPanel"].gameObject);
			mSquadPanel = new SquadPanelView(codeAccesses["SquadPanel"].gameObject);
			mNodeInventoryAnchor = new NodeInventoryAnchorView(codeAccesses["NodeInventoryAnchor"].gameObject);
			mNodeInformationPanel = new NodeInformationPanelView(codeAccesses["NodeInformationPanel"].gameObject);
			mRebelPanel = new RebelPanelView(codeAccesses["RebelPanel"].gameObject);
			mMetaSkillPanel = new MetaSkillPanelView(codeAccesses["MetaSkillPanel"].gameObject);
			mMetaSkillTargetSelectionPanel = new MetaSkillTargetSelectionPanelView(codeAccesses["MetaSkillTargetSelectionPanel"].gameObject);
			mTooltipAnchor = new TooltipAnchorView(codeAccesses["TooltipAnchor"].gameObject);
			mWorldMapActionPanel = new WorldMapActionPanelView(codeAccesses["WorldMapActionPanel"].gameObject);
			mEndRestingActionPanel = new EndRestingActionPanelView(codeAccesses["EndRestingActionPanel"].gameObject);
			mGlyphAnchor = new GlyphAnchorView(codeAccesses["GlyphAnchor"].gameObject);
			mSplitItemScreen = new SplitItemScreenView(codeAccesses["SplitItemScreen"].gameObject);
			mRebelTitleText = new RebelTitleTextView(codeAccesses["RebelTitleText"].gameObject);
			mRebelMenuActionPanel = new RebelMenuActionPanelView(codeAccesses["RebelMenuActionPanel"].gameObject);
			mInputActionInfoPanel = new InputActionInfoPanelView(codeAccesses["InputActionInfoPanel"].gameObject);
		}

		/// <summary>
		/// Every property of this kind returns the same instance on each read, the one created in
		/// the constructor, so callers may cache it or keep calling the property.
		/// </summary>
		public WorldMapPanelView WorldMapPanel
		{
			get { return mWorldMapPanel; }
		}

		public TurnIndicatorPanelView TurnIndicatorPanel
		{
			get { return mTurnIndicatorPanel; }
		}

		public MenuBarPanelView MenuBarPanel
		{
			get { return mMenuBarPanel; }
		}

		public SkillbarPanelView SkillbarPanel
		{
			get { return mSkillbarPanel; }
		}

		public SquadPanelView SquadPanel
		{
			get { return mSquadPanel; }
		}

		public NodeInventoryAnchorView NodeInventoryAnchor
		{
			get { return mNodeInventoryAnchor; }
		}

		public NodeInformationPanelView NodeInformationPanel
		{
			get { return mNodeInformationPanel; }
		}

		public RebelPanelView RebelPanel
		{
			get { return mRebelPanel; }
		}

		public MetaSkillPanelView MetaSkillPanel
		{
			get { return mMetaSkillPanel; }
		}

		public MetaSkillTargetSelectionPanelView MetaSkillTargetSelectionPanel
		{
			get { return mMetaSkillTargetSelectionPanel; }
		}

		public TooltipAnchorView TooltipAnchor
		{
			get { return mTooltipAnchor; }
		}

		public WorldMapActionPanelView WorldMapActionPanel
		{
			get { return mWorldMapActionPanel; }
		}

		public EndRestingActionPanelView EndRestingActionPanel
		{
			get { return mEndRestingActionPanel; }
		}

		public GlyphAnchorView GlyphAnchor
		{
			get { return mGlyphAnchor; }
		}

		public SplitItemScreenView SplitItemScreen
		{
			get { return mSplitItemScreen; }
		}

		public RebelTitleTextView RebelTitleText
		{
			get { return mRebelTitleText; }
		}

		public RebelMenuActionPanelView RebelMenuActionPanel
		{
			get { return mRebelMenuActionPanel; }
		}

		public InputActionInfoPanelView InputActionInfoPanel
		{
			get { return mInputActionInfoPanel; }
		}

		/// <summary>
		/// Wraps the map area and eagerly wraps its two child groups. Both must exist as
		/// sub-accesses, or the constructor throws.
		/// </summary>
		public class WorldMapPanelView : ICodifiedGameObject
		{
			/// <summary>
			/// The CodeAccess on the wrapped GameObject. Every named lookup in this class and its
			/// child constructors goes through it.
			/// </summary>
			private CodeAccess mCodeAccess;
			private MapNodesGroupView mMapNodesGroup;
			private WorldAgentGroupView mWorldAgentGroup;

			public WorldMapPanelView(GameObject instance)
			{
				// Unity's GetComponent returns null when the object carries no CodeAccess. In that
				// case the GetSubAccess call on the next line throws, failing the whole root
				// constructor.
				mCodeAccess = instance.GetComponent<CodeAccess>();
				mMapNodesGroup = new MapNodesGroupView(mCodeAccess.GetSubAccess("MapNodesGroup").gameObject);
				mWorldAgentGroup = new WorldAgentGroupView(mCodeAccess.GetSubAccess("WorldAgentGroup").gameObject);
			}

			/// <summary>
			/// Returns the GameObject the CodeAccess is attached to, which is the instance passed
			/// to the constructor.
			/// </summary>
			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public MapNodesGroupView MapNodesGroup
			{
				get { return mMapNodesGroup; }
			}

			public WorldAgentGroupView WorldAgentGroup
			{
				get { return mWorldAgentGroup; }
			}

			public class MapNodesGroupView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;
				private RoutesView mRoutes;

				public MapNodesGroupView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
					mRoutes = new RoutesView(mCodeAccess.GetSubAccess("Routes").gameObject);
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

				/// <summary>
				/// Resolved by name on every read rather than stored in a field, so code reading it
				/// repeatedly in a loop can hold the result in a local.
				/// </summary>
				public NodeGraphComponent NodeGraph
				{
					get { return mCodeAccess.GetComponent<NodeGraphComponent>("NodeGraph"); }
				}

				public RoutesView Routes
				{
					get { return mRoutes; }
				}

				/// <summary>
				/// Exposes only its GameObject. Route content is presumably added under it by other
				/// code, but this wrapper offers no named components.
				/// </summary>
				public class RoutesView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;

					public RoutesView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

				}
			}

			/// <summary>
			/// Like RoutesView, this gives access to the group's GameObject only.
			/// </summary>
			public class WorldAgentGroupView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;

				public WorldAgentGroupView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

			}
		}

		/// <summary>
		/// Single-text panel. Its only named part is the Text lookup.
		/// </summary>
		public class TurnIndicatorPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public TurnIndicatorPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			/// <summary>
			/// Text is reached through the ITextMeshProUGUIAccess interface, not a concrete
			/// TextMeshPro type, so callers depend only on that interface.
			/// </summary>
			public ITextMeshProUGUIAccess Text
			{
				get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
			}

		}

		/// <summary>
		/// Holds one child view, Skills, which carries the actual skill bar content.
		/// </summary>
		public class SkillbarPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;
			private SkillsView mSkills;

			public SkillbarPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
				// Building SkillsView here cascades into four more GetSubAccess lookups. A missing
				// name at any depth surfaces as an exception from the WorldMapUIView constructor.
				mSkills = new SkillsView(mCodeAccess.GetSubAccess("Skills").gameObject);
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public SkillsView Skills
			{
				get { return mSkills; }
			}

			/// <summary>
			/// Largest leaf-level wrapper: four child views built in the constructor plus seven
			/// named components resolved on each read.
			/// </summary>
			public class SkillsView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;
				private ConfirmButtonView mConfirmButton;
				private ActionPointView mActionPoint;
				private SkillGroupView mSkillGroup;
				private SpacingView mSpacing;

				public SkillsView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
					// The child views are created in this order, and the first missing sub-access
					// stops the rest. If "ConfirmButton" is found but "ActionPoint" is not, for
					// example, mSkillGroup and mSpacing are never assigned.
					mConfirmButton = new ConfirmButtonView(mCodeAccess.GetSubAccess("ConfirmButton").gameObject);
					mActionPoint = new ActionPointView(mCodeAccess.GetSubAccess("ActionPoint").gameObject);
					mSkillGroup = new SkillGroupView(mCodeAccess.GetSubAccess("SkillGroup").gameObject);
					mSpacing = new SpacingView(mCodeAccess.GetSubAccess("Spacing").gameObject);
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

				/// <summary>
				/// This and the following component properties each perform a named lookup per
				/// read, so the returned object reflects whatever the CodeAccess currently maps to
				/// that name.
				/// </summary>
				public ITextMeshProUGUIAccess SkillDescription
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SkillDescription"); }
				}

				/// <summary>
				/// The description group is exposed twice, as a RectTransform for layout and a
				/// CanvasGroup for visibility, under separate names, so they can live on different
				/// objects.
				/// </summary>
				public RectTransform SkillsDescriptionGroup
				{
					get { return mCodeAccess.GetComponent<RectTransform>("SkillsDescriptionGroup"); }
				}

				public CanvasGroup SkillsDescriptionCanvasGroup
				{
					get { return mCodeAccess.GetComponent<CanvasGroup>("SkillsDescriptionCanvasGroup"); }
				}

				/// <summary>
				/// Shared ToggleGroup for the skill entries. Toggles placed in it are mutually
				/// exclusive under Unity's ToggleGroup rules unless switching all off is allowed on
				/// the group.
				/// </summary>
				public ToggleGroup ToggleGroup
				{
					get { return mCodeAccess.GetComponent<ToggleGroup>("ToggleGroup"); }
				}

				public ITextMeshProUGUIAccess SkillTitle
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SkillTitle"); }
				}

				/// <summary>
				/// AP and rage are two separate text fields, each with its own lookup name.
				/// </summary>
				public ITextMeshProUGUIAccess APDisplay
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("APDisplay"); }
				}

				public ITextMeshProUGUIAccess RageDisplay
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("RageDisplay"); }
				}

				public ConfirmButtonView ConfirmButton
				{
					get { return mConfirmButton; }
				}

				public ActionPointView ActionPoint
				{
					get { return mActionPoint; }
				}

				public SkillGroupView SkillGroup
				{
					get { return mSkillGroup; }
				}

				public SpacingView Spacing
				{
					get { return mSpacing; }
				}

				/// <summary>
				/// One button object exposes four named parts: label text, pointer event handlers,
				/// the Unity Button, and a looping blink tween.
				/// </summary>
				public class ConfirmButtonView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;

					public ConfirmButtonView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

					public ITextMeshProUGUIAccess Text
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
					}

					public UIEventHandlers UIEventHandlers
					{
						// UIEventHandlers sits beside the Button, so pointer events can be handled
						// in addition to the Button's click callback.
						get { return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers"); }
					}

					public Button Button
					{
						get { return mCodeAccess.GetComponent<Button>("Button"); }
					}

					/// <summary>
					/// LoopBlinkTween comes from the timelines library imported above. This wrapper
					/// only hands it out and never starts or stops it.
					/// </summary>
					public LoopBlinkTween BlinkTween
					{
						get { return mCodeAccess.GetComponent<LoopBlinkTween>("BlinkTween"); }
					}

				}

				/// <summary>
				/// Wraps a single Image.
				/// </summary>
				public class ActionPointView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;

					public ActionPointView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

					public Image Image
					{
						get { return mCodeAccess.GetComponent<Image>("Image"); }
					}

				}

				/// <summary>
				/// Exposes its RectTransform by name, which is where layout code can place skill
				/// entries.
				/// </summary>
				public class SkillGroupView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;

					public SkillGroupView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

					public RectTransform RectTransform
					{
						get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
					}

				}

				/// <summary>
				/// Only a GameObject handle. The wrapper gives nothing else to set.
				/// </summary>
				public class SpacingView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;

					public SpacingView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

				}
			}
		}

		/// <summary>
		/// Anchor wrapper: its RectTransform marks where node inventory content is positioned.
		/// </summary>
		public class NodeInventoryAnchorView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public NodeInventoryAnchorView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}

		/// <summary>
		/// Node information panel: a container RectTransform, a title text, and one
		/// InformationEntry child built in the constructor.
		/// </summary>
		public class NodeInformationPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;
			private InformationEntryView mInformationEntry;

			public NodeInformationPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
				mInformationEntry = new InformationEntryView(mCodeAccess.GetSubAccess("InformationEntry").gameObject);
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			/// <summary>
			/// InformationPanel is looked up by name, so it need not be the panel's own root
			/// transform.
			/// </summary>
			public RectTransform InformationPanel
			{
				get { return mCodeAccess.GetComponent<RectTransform>("InformationPanel"); }
			}

			public ITextMeshProUGUIAccess NodeName
			{
				get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NodeName"); }
			}

			public InformationEntryView InformationEntry
			{
				get { return mInformationEntry; }
			}

			/// <summary>
			/// Wraps the single entry found under the name "InformationEntry". The panel exposes
			/// exactly this one instance.
			/// </summary>
			public class InformationEntryView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;

				public InformationEntryView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

				public ITextMeshProUGUIAccess Text
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); }
				}

			}
		}

		/// <summary>
		/// Rebel panel with three nested levels: FullGroupEntry holds GroupEntry, which holds
		/// Entry. All three are built eagerly from this constructor.
		/// </summary>
		public class RebelPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;
			private FullGroupEntryView mFullGroupEntry;

			public RebelPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
				mFullGroupEntry = new FullGroupEntryView(mCodeAccess.GetSubAccess("FullGroupEntry").gameObject);
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			/// <summary>
			/// Container RectTransform for the panel's entries, separate from the two corner
			/// anchors below.
			/// </summary>
			public RectTransform RebelPanelEntries
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RebelPanelEntries"); }
			}

			/// <summary>
			/// Two corner anchors are exposed so callers can choose a top-left or top-right
			/// reference point.
			/// </summary>
			public RectTransform Anchor_TopLeft
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_TopLeft"); }
			}

			public RectTransform Anchor_TopRight
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_TopRight"); }
			}

			/// <summary>
			/// ToggleGroup for the panel's entries, making their Toggles mutually exclusive under
			/// Unity's rules.
			/// </summary>
			public ToggleGroup ToggleGroup
			{
				get { return mCodeAccess.GetComponent<ToggleGroup>("ToggleGroup"); }
			}

			public FullGroupEntryView FullGroupEntry
			{
				get { return mFullGroupEntry; }
			}

			/// <summary>
			/// Adds a tooltip rectangle and its text around the group entry it wraps.
			/// </summary>
			public class FullGroupEntryView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;
				private GroupEntryView mGroupEntry;

				public FullGroupEntryView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
					// Nested construction: this call builds GroupEntryView, whose constructor in
					// turn builds EntryView from the sub-access named "Entry".
					mGroupEntry = new GroupEntryView(mCodeAccess.GetSubAccess("GroupEntry").gameObject);
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

				public RectTransform ToolTip
				{
					get { return mCodeAccess.GetComponent<RectTransform>("ToolTip"); }
				}

				public ITextMeshProUGUIAccess ToolTipText
				{
					get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ToolTipText"); }
				}

				public GroupEntryView GroupEntry
				{
					get { return mGroupEntry; }
				}

				/// <summary>
				/// A group row: a Toggle, squad name text, a RebelGroup container, an absence text,
				/// and event handlers, plus one member Entry.
				/// </summary>
				public class GroupEntryView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;
					private EntryView mEntry;

					public GroupEntryView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
						mEntry = new EntryView(mCodeAccess.GetSubAccess("Entry").gameObject);
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

					public Toggle Toggle
					{
						get { return mCodeAccess.GetComponent<Toggle>("Toggle"); }
					}

					public ITextMeshProUGUIAccess SquadName
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SquadName"); }
					}

					public RectTransform RebelGroup
					{
						get { return mCodeAccess.GetComponent<RectTransform>("RebelGroup"); }
					}

					/// <summary>
					/// AbsenceText is a separate text from SquadName, so both can be filled
					/// independently.
					/// </summary>
					public ITextMeshProUGUIAccess AbsenceText
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("AbsenceText"); }
					}

					public UIEventHandlers UIEventHandlers
					{
						get { return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers"); }
					}

					public EntryView Entry
					{
						get { return mEntry; }
					}

					/// <summary>
					/// A single member row with portrait and name. This EntryView type is distinct
					/// from MetaSkillTargetPanelEntriesView.EntryView because each is nested in a
					/// different class, even though the names match.
					/// </summary>
					public class EntryView : ICodifiedGameObject
					{
						private CodeAccess mCodeAccess;

						public EntryView(GameObject instance)
						{
							mCodeAccess = instance.GetComponent<CodeAccess>();
						}

						public GameObject gameObject
						{
							get { return mCodeAccess.gameObject; }
						}

						public Image Portrait
						{
							get { return mCodeAccess.GetComponent<Image>("Portrait"); }
						}

						public ITextMeshProUGUIAccess Name
						{
							get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name"); }
						}

					}
				}
			}
		}

		/// <summary>
		/// Has no child views: title text, a group RectTransform, top and bottom anchors, and a
		/// ToggleGroup, all resolved by name on each read.
		/// </summary>
		public class MetaSkillPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public MetaSkillPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public ITextMeshProUGUIAccess Title
			{
				get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title"); }
			}

			public RectTransform MetaSkillGroup
			{
				get { return mCodeAccess.GetComponent<RectTransform>("MetaSkillGroup"); }
			}

			public RectTransform Anchor_Top
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_Top"); }
			}

			public RectTransform Anchor_Bottom
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_Bottom"); }
			}

			public ToggleGroup ToggleGroup
			{
				get { return mCodeAccess.GetComponent<ToggleGroup>("ToggleGroup"); }
			}

		}

		/// <summary>
		/// Target selection panel with two corner anchors and one entries container built in the
		/// constructor.
		/// </summary>
		public class MetaSkillTargetSelectionPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;
			private MetaSkillTargetPanelEntriesView mMetaSkillTargetPanelEntries;

			public MetaSkillTargetSelectionPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
				// Constructing the entries view also constructs its Entry, RageBarMax and
				// StatusIcon, three levels deep.
				mMetaSkillTargetPanelEntries = new MetaSkillTargetPanelEntriesView(mCodeAccess.GetSubAccess("MetaSkillTargetPanelEntries").gameObject);
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform Anchor_TopLeft
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_TopLeft"); }
			}

			public RectTransform Anchor_TopRight
			{
				get { return mCodeAccess.GetComponent<RectTransform>("Anchor_TopRight"); }
			}

			public MetaSkillTargetPanelEntriesView MetaSkillTargetPanelEntries
			{
				get { return mMetaSkillTargetPanelEntries; }
			}

			/// <summary>
			/// Container for target rows. It wraps only the one Entry found under the name "Entry".
			/// </summary>
			public class MetaSkillTargetPanelEntriesView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;
				private EntryView mEntry;

				public MetaSkillTargetPanelEntriesView(GameObject instance)
				{
					mCodeAccess = instance.GetComponent<CodeAccess>();
					mEntry = new EntryView(mCodeAccess.GetSubAccess("Entry").gameObject);
				}

				public GameObject gameObject
				{
					get { return mCodeAccess.gameObject; }
				}

				public EntryView Entry
				{
					get { return mEntry; }
				}

				/// <summary>
				/// Target row: a Toggle, a CanvasGroup, event handlers, portrait, name, health
				/// images, AP and rage texts, plus two child views.
				/// </summary>
				public class EntryView : ICodifiedGameObject
				{
					private CodeAccess mCodeAccess;
					private RageBarMaxView mRageBarMax;
					private StatusIconView mStatusIcon;

					public EntryView(GameObject instance)
					{
						mCodeAccess = instance.GetComponent<CodeAccess>();
						// RageBarMax is built before StatusIcon. If "RageBarMax" is missing, the
						// exception prevents StatusIcon from being looked up at all.
						mRageBarMax = new RageBarMaxView(mCodeAccess.GetSubAccess("RageBarMax").gameObject);
						mStatusIcon = new StatusIconView(mCodeAccess.GetSubAccess("StatusIcon").gameObject);
					}

					public GameObject gameObject
					{
						get { return mCodeAccess.gameObject; }
					}

					public Toggle Toggle
					{
						get { return mCodeAccess.GetComponent<Toggle>("Toggle"); }
					}

					public CanvasGroup CanvasGroup
					{
						get { return mCodeAccess.GetComponent<CanvasGroup>("CanvasGroup"); }
					}

					public UIEventHandlers UIEventHandlers
					{
						get { return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers"); }
					}

					public Image Portrait
					{
						get { return mCodeAccess.GetComponent<Image>("Portrait"); }
					}

					public ITextMeshProUGUIAccess CharacterName
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("CharacterName"); }
					}

					/// <summary>
					/// Health is shown by three Images: the personal maximum, the current value,
					/// and a mask for the current value, each under its own name.
					/// </summary>
					public Image PersonalHealthMax
					{
						get { return mCodeAccess.GetComponent<Image>("PersonalHealthMax"); }
					}

					public Image CurrentHealth
					{
						get { return mCodeAccess.GetComponent<Image>("CurrentHealth"); }
					}

					public ITextMeshProUGUIAccess ActionPoints
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ActionPoints"); }
					}

					public ITextMeshProUGUIAccess RagePoints
					{
						get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("RagePoints"); }
					}

					public Image CurrentHealthMask
					{
						get { return mCodeAccess.GetComponent<Image>("CurrentHealthMask"); }
					}

					public RageBarMaxView RageBarMax
					{
						get { return mRageBarMax; }
					}

					public StatusIconView StatusIcon
					{
						get { return mStatusIcon; }
					}

					/// <summary>
					/// Rage bar wrapper with two images, the current rage fill and a highlight.
					/// </summary>
					public class RageBarMaxView : ICodifiedGameObject
					{
						private CodeAccess mCodeAccess;

						public RageBarMaxView(GameObject instance)
						{
							mCodeAccess = instance.GetComponent<CodeAccess>();
						}

						public GameObject gameObject
						{
							get { return mCodeAccess.gameObject; }
						}

						public Image CurrentRage
						{
							get { return mCodeAccess.GetComponent<Image>("CurrentRage"); }
						}

						public Image Highlight
						{
							get { return mCodeAccess.GetComponent<Image>("Highlight"); }
						}

					}

					/// <summary>
					/// Wraps one status Image under the name "Image".
					/// </summary>
					public class StatusIconView : ICodifiedGameObject
					{
						private CodeAccess mCodeAccess;

						public StatusIconView(GameObject instance)
						{
							mCodeAccess = instance.GetComponent<CodeAccess>();
						}

						public GameObject gameObject
						{
							get { return mCodeAccess.gameObject; }
						}

						public Image Image
						{
							get { return mCodeAccess.GetComponent<Image>("Image"); }
						}

					}
				}
			}
		}

		/// <summary>
		/// This and the three wrappers below share the same shape: a GameObject handle plus one
		/// RectTransform looked up by the name "RectTransform".
		/// </summary>
		public class TooltipAnchorView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public TooltipAnchorView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}

		/// <summary>
		/// Gives the RectTransform of the world map action panel.
		/// </summary>
		public class WorldMapActionPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public WorldMapActionPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}

		/// <summary>
		/// Gives the RectTransform of the end-resting action panel.
		/// </summary>
		public class EndRestingActionPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public EndRestingActionPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}

		/// <summary>
		/// Gives the RectTransform that anchors glyphs.
		/// </summary>
		public class GlyphAnchorView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GlyphAnchorView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}

		/// <summary>
		/// Gives the RectTransform of the rebel menu action panel.
		/// </summary>
		public class RebelMenuActionPanelView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public RebelMenuActionPanelView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			public GameObject gameObject
			{
				get { return mCodeAccess.gameObject; }
			}

			public RectTransform RectTransform
			{
				get { return mCodeAccess.GetComponent<RectTransform>("RectTransform"); }
			}

		}
	}

}
