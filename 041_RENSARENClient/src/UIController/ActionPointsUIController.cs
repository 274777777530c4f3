/*
 * Draws the selected entity's action points as a row of pip views, with a hidden spacer before
 * every fifth pip, and adds three rage pips after a single hidden spacer. The constructor
 * subscribes to active-entity changes. On each change the bindings are cleared and then rebound:
 * maximum action points go to a method that destroys and recreates the pips, and current action
 * points plus the skill cost go to a method that only recolours the existing pips. Rage points are
 * bound the same way. The subscription is removed again in Dispose.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.UIController.StateMachine;
using static RENSAREN.Client.UserInterface.SkillsView;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;

namespace RENSAREN.Client.UIController
{
	/// <summary>
	/// This controller is responsible for the controlling the action points display for the selected character. 
	/// </summary>
	[IgnoreForCoverage]
	public class ActionPointsUIController : AnUIController
	{
		/// <summary>
		/// Both sprites are loaded once in the constructor and shared by the action pips and rage
		/// pips. Full versus empty is shown by the sprite, and each state also gets its own color.
		/// </summary>
		private readonly Sprite mEmptyActionPoint;
		private readonly Sprite mFullActionPoint;
		private readonly List<ActionPointView> mActionPointViews = new List<ActionPointView>();
		private readonly ISelection mSelection;
		private readonly ActionPointView mActionPointViewPrefab;
		private readonly RagePointView mRagePointViewPrefab;
		/// <summary>
		/// Spacer spacing: with 12 maximum points, spacers are inserted before indices 5 and 10, so
		/// 14 views are cloned in total.
		/// </summary>
		private const int SPACINGINTERVALL = 5;
		private readonly List<RagePointView> mRagePointView = new List<RagePointView>();
		/// <summary>
		/// Spacers are kept in their own lists so that mActionPointViews indices match action point
		/// numbers one to one.
		/// </summary>
		private readonly List<ActionPointView> mActionPointSpacingViews = new List<ActionPointView>();
		private readonly List<RagePointView> mRagePointSpacingViews = new List<RagePointView>();

		/// <summary>
		/// Initializes the <see cref="ActionPointsUIController"/> class.
		/// </summary>
		/// <param name="actionPointViewPrefab">The action point view prefab.</param>
		/// <param name="ragePointViewPrefab">The rage point view prefab.</param>
		/// <param name="selection">The selection.</param>
		public ActionPointsUIController(ActionPointView actionPointViewPrefab,
			RagePointView ragePointViewPrefab,
			ISelection selection) : base(null)
		{
			mActionPointViewPrefab = actionPointViewPrefab;
			mRagePointViewPrefab = ragePointViewPrefab;
			mSelection = selection;

			var loader = new LocalResourceLoader();
			mEmptyActionPoint = loader.LoadResource<Sprite>("UI/Textures/Misc/ActionPoint_empty");
			mFullActionPoint = loader.LoadResource<Sprite>("UI/Textures/Misc/ActionPoint_full");

			mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
			// The prefab is hidden so that only its clones appear.
			mActionPointViewPrefab.gameObject.SetActive(false);
		}

		/// <summary>
		/// Setups this instance.
		/// </summary>
		public override void Setup()
		{
			Show(false);
			base.Setup();
		}

		/// <summary>
		/// Updates the action points.
		/// </summary>
		/// <param name="availableActionPoints">The action points.</param>
		/// <param name="actionCost">The action cost of the current skill.</param>
		private void UpdateActionPoints(int availableActionPoints, ActionCost actionCost)
		{
			// This value becomes the threshold for "required" pips. Example: 6 available and a
			// standard cost of 2 gives 4, so pips 0–3 are available, pips 4–5 are required and
			// pips from 6 on are gone. A null cost, a non-skill entity, or a type other than
			// Standard or Resting leaves it equal to the available count, so no pip is marked
			// required.
			var spentActionPoints = availableActionPoints;

			if (actionCost != null)
			{
				var visualEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
				if (visualEntity != null)
				{
					switch (visualEntity.SceneTypeViewModel.ActionPointsType)
					{
						case ActionTypes.Standard:
							spentActionPoints -= actionCost.StandardActions;
							break;
						case ActionTypes.Resting:
							spentActionPoints -= actionCost.RestingActions;
							break;
					}
				}
			}

			// This only recolours views that UpdateMaxActionPoints already created. Available
			// points beyond the current view count are not drawn.
			for (var index = 0; index < mActionPointViews.Count; index++)
			{
				if (index >= availableActionPoints)
				{
					mActionPointViews[index].Image.color = ColorManager.Get("ActionPointGone");
					mActionPointViews[index].Image.sprite = mEmptyActionPoint;
				}
				else if (index >= spentActionPoints)
				{
					mActionPointViews[index].Image.color = ColorManager.Get("ActionPointRequired");
					mActionPointViews[index].Image.sprite = mFullActionPoint;
				}
				else
				{
					mActionPointViews[index].Image.color = ColorManager.Get("ActionPointAvailable");
					mActionPointViews[index].Image.sprite = mFullActionPoint;
				}
			}
		}

		/// <summary>
		/// Updates the consumed action points, by creating/destroying the ActionPointViews.
		/// </summary>
		/// <param name="maxActionPoints">The max consumed action points.</param>
		private void UpdateMaxActionPoints(int maxActionPoints)
		{
			// The pips are rebuilt from scratch. Both lists are emptied before the entity check,
			// so selecting a non-skill entity leaves no action pips.
			foreach (var actionPointView in mActionPointViews)
			{
				UnityEngine.Object.Destroy(actionPointView.gameObject);
			}
			mActionPointViews.Clear();

			foreach (var actionPointView in mActionPointSpacingViews)
			{
				UnityEngine.Object.Destroy(actionPointView.gameObject);
			}
			mActionPointSpacingViews.Clear();

			var visualEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (visualEntity == null)
			{
				return;
			}
            
			// Create action point views
			for (var i = 0; i < maxActionPoints; i++)
			{
				if (i > 0 && i % SPACINGINTERVALL == 0)
				{
					var spacingView = new ActionPointView(mActionPointViewPrefab.CloneAndActivate());
					spacingView.Image.enabled = false;
					mActionPointSpacingViews.Add(spacingView);
				}

				var actionPointView = new ActionPointView(mActionPointViewPrefab.CloneAndActivate());
				mActionPointViews.Add(actionPointView);

				// The initial colouring looks only at current action points and ignores skill
				// cost. The "required" color comes only from UpdateActionPoints.
				if (i < visualEntity.SceneTypeViewModel.ActionPoints.Value)
				{
					actionPointView.Image.color = ColorManager.Get("ActionPointAvailable");
					actionPointView.Image.sprite = mFullActionPoint;
				}
				else
				{
					actionPointView.Image.sprite = mEmptyActionPoint;
					actionPointView.Image.color = ColorManager.Get("ActionPointGone");
				}
			}
		}

		/// <summary>
		/// Called, when the active entity has changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnActiveEntityChanged(object sender, EventArgs e)
		{
			// Clearing first drops the callbacks bound to the previously selected entity, so stale
			// view models no longer drive these pips.
			BindingRepository.Clear();
			var entity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (entity != null)
			{
				BindingRepository.Bind(entity.SceneTypeViewModel.MaxActionPoints,
					UpdateMaxActionPoints);

				BindingRepository.Bind(entity.SceneTypeViewModel.RagePoints,
					UpdateRagePoints);

				BindingRepository.MultiValue(entity.SceneTypeViewModel.ActionPoints,
					entity.SkillsViewModel.CurrentSkillActionCost,
					UpdateActionPoints);

				// This builds the pips for the new entity right away, before the bindings are
				// initialized.
				UpdateMaxActionPoints(entity.SceneTypeViewModel.MaxActionPoints.Value);
			}

			BindingRepository.Initialize();
		}

		private void UpdateRagePoints(int ragePoints)
		{
			foreach (var ragePointView in mRagePointView)
			{
				UnityEngine.Object.Destroy(ragePointView.gameObject);
			}
			mRagePointView.Clear();

			// An entity with a RebelComponent gets no rage pips.
			if(mSelection.ActiveEntity.Entity.HasComponent<RebelComponent>())
			{
				return;
			}

			foreach (var agePointView in mRagePointSpacingViews)
			{
				UnityEngine.Object.Destroy(agePointView.gameObject);
			}
			mRagePointSpacingViews.Clear();

			var visualEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (visualEntity == null)
			{
				return;
			}

			// A single hidden clone is created ahead of the three rage pips.
			var spacingView = new RagePointView(mRagePointViewPrefab.CloneAndActivate());
			spacingView.Image.enabled = false;
			mRagePointSpacingViews.Add(spacingView);

			// Create rage point views
			const int maxRageViews = 3;
			for (var i = 0; i < maxRageViews; i++)
			{
				var ragePointView = new RagePointView(mRagePointViewPrefab.CloneAndActivate());
				mRagePointView.Add(ragePointView);

				// One pip fills per three rage points, using integer division. For example, 7 rage
				// gives 2 full pips and one empty pip, and 9 or more fills all three. Both
				// branches use the rage color, so only the sprite differs.
				if (i < visualEntity.SceneTypeViewModel.RagePoints.Value / 3)
				{
					ragePointView.Image.color = ColorManager.Get(ColorManager.Scheme.RageColor);
					ragePointView.Image.sprite = mFullActionPoint;
				}
				else
				{
					ragePointView.Image.color = ColorManager.Get(ColorManager.Scheme.RageColor);
					ragePointView.Image.sprite = mEmptyActionPoint;
				}
			}
		}

		public override void Dispose()
		{
			// Removing the handler stops selection changes from rebuilding views after disposal.
			mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
			base.Dispose();
		}
	}
}
