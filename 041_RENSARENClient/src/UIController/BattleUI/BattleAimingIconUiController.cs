/*
 * Positions and tints an aiming icon over whatever entity the active skill targets under the
 * mouse. The three selection events all route to Update, which picks the target entity, decides
 * whether an icon applies, and sets the sprite and colour. Update then writes mIsActive and
 * mTargetVisualEntity, and bindings react to those writes. One binding combines the busy flag,
 * mIsActive and mIsShown to show or hide the view. Another feeds the target entity and the active
 * entity's current target zone to OnTargetChanged, which attaches the view's anchor to a named
 * transform on the target. The public Show only records a request in mIsShown; actual visibility
 * is decided in OnVisibilityChanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.ResourceLoading;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.BattleUI
{
	public class BattleAimingIconUiController 
		: AnUIController
	{
		private readonly AimingIconView mView;
		/// <summary>
		/// Written by Update: true only when a target with a configured icon was found and the icon
		/// is not suppressed.
		/// </summary>
		private readonly ObservableBool mIsActive = new ObservableBool(false);
		/// <summary>
		/// Written only by the public Show override; it is one of three inputs to the visibility
		/// binding.
		/// </summary>
		private readonly ObservableBool mIsShown = new ObservableBool(false);

		/// <summary>
		/// Written at the end of Update and read back through the binding set up in
		/// OnActiveEntityChanged.
		/// </summary>
		private readonly ObservableVariable<IVisualEntity> mTargetVisualEntity = new ObservableVariable<IVisualEntity>();
		private readonly ISelection mSelection;
		private readonly LocalResourceLoader mResourceLoader;
		
		private readonly IRuntimeGrid mRuntimeGrid;
		private readonly IVisualEntityRegistry mRegistry;

		/// <summary>
		/// Captured once here so a successful skill can restore the colour after the not-executable
		/// tint.
		/// </summary>
		private readonly Color mImageDefaultColor;

		public BattleAimingIconUiController(AimingIconView view, Camera uiCamera, ISelection selection, IRuntimeGrid runtimeGrid, IPrivivioUILayer layer, IVisualEntityRegistry visualEntityRegistry)
			: base(view.gameObject)
		{
			mResourceLoader = new LocalResourceLoader();
			mSelection = selection;
			mView = view;
			mRuntimeGrid = runtimeGrid;
			mRegistry = visualEntityRegistry;

			layer.TransferObject(mView.gameObject);
			layer.MoveToBack(mView.gameObject);

			mView.Anchor.TargetCamera = uiCamera;
			mImageDefaultColor = mView.Image.color;

			// Bindings are in place before the events below can start calling Update, whose writes
			// the bindings consume.
			Bind();

			mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += OnChange;
			mSelection.CurrentTarget.OnTargetChanged += OnChange;
			mSelection.CurrentTarget.OnTargetResultChanged += OnChange;
		}

		public override void Dispose()
		{
			mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= OnChange;
			mSelection.CurrentTarget.OnTargetChanged -= OnChange;
			mSelection.CurrentTarget.OnTargetResultChanged -= OnChange;
		}

		private void Bind()
		{
			// Visible only when the selection is not busy and both local flags are true, e.g.
			// (false, true, true) shows, while (true, true, true) hides.
			BindingRepository.MultiValue<bool, bool, bool>(mSelection.IsBusy, mIsActive, mIsShown, OnVisibilityChanged);
			BindingRepository.BindHierarchical<IGenericVisualEntity>(mSelection.ActiveEntity.ObservableVisualEntity, OnActiveEntityChanged);
			BindingRepository.Initialize();
		}

		private void OnActiveEntityChanged(IGenericVisualEntity genericVisualEntity, BindingRepository bindings)
		{
			// Only IVisualEntity active entities get the target binding; for any other kind the
			// icon anchor is never repositioned.
			var visualEntity = genericVisualEntity as IVisualEntity;
			if (visualEntity != null)
			{
				bindings.MultiValue(mTargetVisualEntity, visualEntity.TargetZonesViewModel.CurrentTargetZone, OnTargetChanged);
			}
		}

		private void OnTargetChanged(IVisualEntity targetVisualEntity, TargetHitAreaComponent targetZone)
		{
			// When the active entity has no current zone, the target's own default zone is used
			// instead.
			if (targetVisualEntity != null && targetVisualEntity.TargetZonesViewModel != null)
			{
				if (targetZone == null)
				{
					targetZone = targetVisualEntity.TargetZonesViewModel.DefaultTargetZone.Value;
				}
			}

			// A null zone gives a null anchor, which SetAimingIconPosition ignores, so the icon
			// keeps its previous anchor target.
			SetAimingIconPosition(targetVisualEntity, targetZone == null ? null : targetZone.AnchorName);
		}

		private void OnVisibilityChanged(bool isBusy, bool isActive, bool isShown)
		{
			// Calls base.Show because this class's Show override only records mIsShown and would
			// loop back into this binding.
			base.Show(!isBusy && isActive && isShown);
		}

		private void OnChange(object sender, EventArgs e)
		{
			Update();
		}

		public override void Show(bool active)
		{
			mIsShown.Value = active;
		}

		private bool SkillWasSuccessful()
		{
			return mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful;
		}

		private bool IsValidTarget(Entity target)
		{
			var activeSkill = mSelection.ActiveEntity.ActiveSkill;
			// A target passes when there is no skill, when the skill mode needs no targets (a null
			// target is accepted), or when it has successful target results.
			return activeSkill.Skill == null || !SkillModus.SkillModeRequiresTargets(activeSkill.Skill.SkillMode) || (target != null && mSelection.Targets.HasSuccessfullTargetResults(target));
		}

		private void Update()
		{
			var show = false;

			var activeEntity = mSelection.ActiveEntity;
			var evaluationResult = activeEntity.ActiveSkill.LastMousePositionEvaluatorResult;

			// Update Icon and Visibility
			IVisualEntity targetVisualEntity = null;
			// Needs an active skill, a mouse evaluation and a target position on the grid;
			// otherwise no target is chosen and the icon is hidden.
			if (activeEntity.ActiveSkill.Skill != null
				&& evaluationResult != null
				&& mRuntimeGrid.IsPositionOnGrid(evaluationResult.TargetPosition))
			{
				Entity rawTarget;
				if (evaluationResult.Target != null)
				{
					rawTarget = evaluationResult.Target;
				}
				else
				{
					// Falls back to the first workspace target; FirstOrDefault yields null when
					// there are none.
					rawTarget = evaluationResult.TargetWorkspaces.GetTargets().FirstOrDefault();
				}

				if (IsValidTarget(rawTarget))
				{
					targetVisualEntity = GetVisualEntity(rawTarget);
				}
			}

			if (targetVisualEntity != null)
			{
				// Get Icon Path
				var skillConfiguration = GetCurrentSkillConfiguration();

				if (skillConfiguration != null)
				{
					if (!string.IsNullOrEmpty(skillConfiguration.TargetIcon))
					{
						show = true;

						SkillLoadoutComponent skillLoadoutComponent;

						// A same-team target aimed at with the entity's current default skill gets
						// no icon, and in that case the sprite is left unchanged.
						if (targetVisualEntity.Entity.IsSameTeamAs(activeEntity.Entity)
							&& activeEntity.Entity.TryGetComponent(out skillLoadoutComponent)
							&& skillLoadoutComponent.CurrentDefaultSkill == activeEntity.ActiveSkill.Skill)
						{
							show = false;
						}
						else
						{
							mView.Image.sprite = mResourceLoader.LoadResource<Sprite>(skillConfiguration.TargetIcon);
						}
					}

					if (show)
					{
						bool skillWasSuccessfull = SkillWasSuccessful();

						// The colour reflects the last mouse-position evaluation: not executable
						// gives the scheme tint, otherwise the captured default.
						if (!skillWasSuccessfull)
						{
							mView.Image.color = ColorManager.Get(ColorManager.Scheme.SkillNotExecutable);
						}
						else
						{
							mView.Image.color = mImageDefaultColor;
						}
					}
				}
			}

			// mIsActive is written before the target, so the visibility binding reacts first and
			// the anchor binding second.
			mIsActive.Value = show;
			mTargetVisualEntity.Value = targetVisualEntity;
		}

		private IVisualEntity GetVisualEntity(Entity target)
		{
			if (target == null)
			{
				return null;
			}

			IVisualEntity entity;
			// Looks the entity up by Id; an entity with no registered visual gives null, and
			// Update then hides the icon.
			if (!mRegistry.TryGet(target.Id, out entity))
			{
				return null;
			}

			return entity;
		}

		private void SetAimingIconPosition(IVisualEntity visualEntity, string anchor)
		{
			// All three guards must pass before the view anchor is replaced; otherwise the
			// previous target stays.
			if (visualEntity != null
				&& !string.IsNullOrEmpty(anchor)
				&& visualEntity.CharacterController.Anchors != null)
			{
				var anchorTransform = visualEntity.CharacterController.Anchors.Get(anchor);
				mView.Anchor.Target = anchorTransform;
			}
		}

		private SkillConfiguration GetCurrentSkillConfiguration()
		{
			SkillConfiguration skillConfiguration = null;

			var playerEntity = mSelection.ActiveEntity.Entity;
			var skillDefinition = mSelection.ActiveEntity.ActiveSkill.Skill;

			if (skillDefinition == null || playerEntity == null)
			{
				return null;
			}

			var index = mSelection.ActiveEntity.ActiveSkill.SkillConfigurationIndex;
			// An out-of-range index yields null, which Update treats as "no icon".
			if (index >= 0 && index < skillDefinition.Configurations.Count)
			{
				skillConfiguration = skillDefinition.Configurations[index];
			}

			return skillConfiguration;
		}
	}
}
