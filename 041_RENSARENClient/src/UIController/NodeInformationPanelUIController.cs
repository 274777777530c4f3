/*
 * Follows the world map's hovered node and moves the name tooltip from the previous node to the
 * new one through a binding on CurrentlyHoveredNode. It also holds helpers that build an intel
 * list for a scout target. These helpers choose the target entity, list the intel matching its
 * current scout state by priority, and set a header based on that state. The island info node is
 * looked up lazily and cached. Show is overridden with an empty body; the panel is deactivated in
 * the constructor instead.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using RENSAREN.Client.UIController.Tooltip;
using static RENSAREN.Client.UserInterface.WorldMapUIView;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.UIController.StateMachine;
using InformationEntryView = RENSAREN.Client.UserInterface.WorldMapUIView.NodeInformationPanelView.InformationEntryView;

namespace RENSAREN.Client.UIController
{
	public class NodeInformationPanelUIController : AnUIController
	{
		private readonly IWorldMapViewModel mWorldMapViewModel;
		private readonly TooltipUiController mWorldMapTooltipUIController;
		private readonly NodeInformationPanelView mNodeInformationPanelView;

		/// <summary>
		/// The node whose tooltip was last shown, kept so that it can be hidden on the next change.
		/// </summary>
		private IVisualWorldMapNodeEntity mLastHoveredNode;

		/// <summary>
		/// Entry views cloned by AddInformationEntry; ClearInformationEntries destroys them.
		/// </summary>
		private readonly List<InformationEntryView> mInformationEntryViews = new List<InformationEntryView>();
		/// <summary>
		/// Cache filled by GetIslandInfoNode.
		/// </summary>
		private IVisualWorldMapNodeEntity mIslandInfoNode;

		public NodeInformationPanelUIController(NodeInformationPanelView nodeInformationPanelView,
												IWorldMapViewModel worldMapViewModel,
												TooltipUiController worldMapTooltipUIController)
			: base(nodeInformationPanelView.gameObject)
		{
			mWorldMapViewModel = worldMapViewModel;
			mWorldMapTooltipUIController = worldMapTooltipUIController;
			mNodeInformationPanelView = nodeInformationPanelView;

			mNodeInformationPanelView.gameObject.SetActive(false);
			mNodeInformationPanelView.InformationEntry.gameObject.SetActive(false);
		}

		public override void Setup()
		{
			base.Setup();

			InitBindings();
		}

		public override void Show(bool active)
		{
		}

		private void InitBindings()
		{
			BindingRepository.Bind<IVisualWorldMapNodeEntity>(
				mWorldMapViewModel.CurrentlyHoveredNode,
				OnHoveredNodeChanged);

			BindingRepository.Initialize();
		}

		private void OnHoveredNodeChanged([CanBeNull]
										  IVisualWorldMapNodeEntity visualWorldMapNodeEntity)
		{
			// Example: hovering A and then B hides A's tooltip and shows B's. Hovering nothing
			// then hides B's tooltip and stores null.
			if (mLastHoveredNode != null)
			{
				mLastHoveredNode.ShowNameToolTip(false);
			}

			if (visualWorldMapNodeEntity != null)
			{
				visualWorldMapNodeEntity.ShowNameToolTip(true);
			}

			mLastHoveredNode = visualWorldMapNodeEntity;
		}

		private void FillInformationEntries(Entity scoutTargetEntity)
		{
			ITextMeshProUGUIAccess nameText = mNodeInformationPanelView.NodeName;

			// The entity must carry a ScoutStateComponent, because the result is dereferenced
			// right away.
			ScoutStateComponent scoutStateComponent = scoutTargetEntity.GetComponent<ScoutStateComponent>();

			IStateDefinition scoutState = scoutStateComponent.CurrentState;
			int scoutStateID = scoutState.Id;

			IGenericVisualEntity visualEntity = mWorldMapViewModel.GetGenericVisualEntity(scoutTargetEntity);
			// Keeps only the intel for the current state and sorts it by descending priority; for
			// example, priorities 1, 5 and 3 are listed as 5, 3, 1.
			ScoutStateIntelComponent[] scoutStateIntelComponents =
				scoutTargetEntity.GetComponents<ScoutStateIntelComponent>()
					.Where(a => a.ScoutStateID == scoutStateID).OrderByDescending(a => a.Priority).ToArray();

			AddInformationEntry(string.Format("(Debug) ScoutState: <{0}>", scoutState.Name));

			foreach (ScoutStateIntelComponent scoutStateIntelComponent in scoutStateIntelComponents)
			{
				AddInformationEntry(scoutStateIntelComponent.Intel);
			}

			// Adds a placeholder line when no intel matches the state.
			if (!scoutStateIntelComponents.Any())
			{
				AddInformationEntry("No Intel (Yet)");
			}

			string scoutTargetType = "Unknown Type";
			// GraphNodeComponent is checked first, so an entity that has both components counts as
			// a Location.
			if (scoutTargetEntity.HasComponent<GraphNodeComponent>())
			{
				scoutTargetType = "Location";
			}
			else if (scoutTargetEntity.HasComponent<WorldMapAgentComponent>())
			{
				scoutTargetType = "Unit";
			}

			// The Scouted and Known states produce the same header. Unknown hides the name, except
			// for the island info node's entity, which shows its name with a hedge. Any other
			// state id logs a warning and shows error text.
			switch (scoutStateID)
			{
				case GameLogicIDs.States.ScoutStateScouted:
					nameText.Text = string.Format("{0}: {1}", scoutTargetType, visualEntity.DisplayName);
					break;
				case GameLogicIDs.States.ScoutStateKnown:
					nameText.Text = string.Format("{0}: {1}", scoutTargetType, visualEntity.DisplayName);
					break;
				case GameLogicIDs.States.ScoutStateUnknown:
					nameText.Text = string.Format("{0}: Unknown", scoutTargetType);

					if (scoutTargetEntity == GetIslandInfoNode().Entity)
					{
						nameText.Text = string.Format("{0}: {1}? Maybe?", scoutTargetType, GetIslandInfoNode().DisplayName);
					}
					break;
				default:
					RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning(
						string.Format(
							"{0}.{1}(): NodeState undefined or invalid!",
							nameof(NodeInformationPanelUIController),
							nameof(FillInformationEntries)));
					nameText.Text = "ERROR";
					AddInformationEntry("I AM ERROR");
					return;
			}
		}

		private void AddInformationEntry(string intel)
		{
			InformationEntryView informationEntryView =
				new InformationEntryView(mNodeInformationPanelView.InformationEntry.CloneAndActivate());
			// With worldPositionStays set to false, the clone keeps its local layout under
			// InformationPanel.
			informationEntryView.gameObject.transform.SetParent(
				mNodeInformationPanelView.InformationPanel.transform, false);
			mInformationEntryViews.Add(informationEntryView);

			informationEntryView.Text.Text = intel;
		}

		private void ClearInformationEntries()
		{
			// Resets the header to a placeholder, destroys every cloned entry and empties the
			// list.
			mNodeInformationPanelView.NodeName.Text = "A node has no name";
			mInformationEntryViews.Apply(a => UnityEngine.Object.Destroy(a.gameObject));
			mInformationEntryViews.Clear();
		}

		/// <summary>
		/// The island info node, or a node with story battles, yields its own entity. A null node,
		/// or a node with no occupants, yields the island info node's entity. Any other node yields
		/// its first occupying entity; for example, a node holding two units and no story battles
		/// gives the first unit.
		/// </summary>
		private Entity GetScoutTarget(IVisualWorldMapNodeEntity visualWorldMapNodeEntity)
		{
			if (visualWorldMapNodeEntity != null)
			{
				// Make sure we show (debug) intel for special "Island Info Node" and anything in a story battle
				if (visualWorldMapNodeEntity == GetIslandInfoNode() ||
					visualWorldMapNodeEntity.GraphNode.StoryBattles.Count > 0)
				{
					return visualWorldMapNodeEntity.Entity;
				}
			}

			// If a node has no occupying entities, scout locations anyways
			if (visualWorldMapNodeEntity == null || !visualWorldMapNodeEntity.GraphNode.OccupyingEntities.Any())
			{
				// If no node matches the island info template, GetIslandInfoNode returns null and
				// reading .Entity throws NullReferenceException.
				return GetIslandInfoNode().Entity;
			}

			return visualWorldMapNodeEntity.GraphNode.OccupyingEntities.First();
		}

		private IVisualWorldMapNodeEntity GetIslandInfoNode()
		{
			// The ?? operator caches the first match. A null result is not cached, so the search
			// runs again on each call until a node is found.
			return mIslandInfoNode ?? (mIslandInfoNode = mWorldMapViewModel.VisualNodes.FirstOrDefault(
				a =>
				{
					TemplateReferenceComponent templateReferenceComponent;
					// A node matches when its TemplateReferenceComponent references the IslandInfo
					// template.
					return a.GraphNode.Entity.TryGetComponent(out templateReferenceComponent) &&
						templateReferenceComponent.Reference == GameLogicIDs.NodeTemplates.IslandInfo;
				}));
		}

		public override void Dispose()
		{
			// The base is disposed first, then the cloned entries are destroyed, then the binding
			// repository is disposed.
			base.Dispose();

			ClearInformationEntries();

			BindingRepository.Dispose();
		}
	}
}
