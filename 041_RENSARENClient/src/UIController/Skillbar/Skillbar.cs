using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Skillbar
{
	/// <summary>
	/// One skillbar button. It ties a SkillDefinition to a SkillToggleView and a ToggleControl, and
	/// turns clicks and hovers into calls on the selection and the skillbar controller.
	/// </summary>
	public class Skill : ISkillDefinitionProvider
	{
		/// <summary>
		/// SetFromDefinition can replace this, so a button's skill can change while the button
		/// lives on.
		/// </summary>
		public SkillDefinition Definition { get; private set; }
		public SkillToggleView View { get; private set; }

		private readonly ISelection mSelection;
		private readonly ISkillbarController mUiController;
		private readonly LocalResourceLoader mLocalResourceLoader;
		private readonly IMouseHandler mSkillHoverHandler;
		/// <summary>
		/// Created in Init. Every event handler and UpdateVisualState read it, so Init must run
		/// before any of them.
		/// </summary>
		private ToggleControl mControl;

		public Skill(Visualization.ISelection selection, ISkillbarController uiController, SkillDefinition definition)
		{
			mSelection = selection;
			mUiController = uiController;
			Definition = definition;
			mLocalResourceLoader = new LocalResourceLoader();
			mSkillHoverHandler = new SkillHoverHandler(Definition, selection);
		}

		/// <summary>
		/// Disposes the control first, then destroys the view's GameObject and clears View, so a
		/// second call skips the destroy.
		/// </summary>
		public void Dispose()
		{
			mControl.Dispose();
			if (View != null)
			{
				UnityEngine.Object.Destroy(View.gameObject);
				View = null;
			}
		}

		public void UpdateVisualState()
		{
			// The state comes from two flags. Selected and valid gives Selected; selected and
			// invalid gives InactiveHighlight; unselected and valid gives Normal; unselected and
			// invalid gives Inactive.
			var isInCurrentSelection = mControl.IsSelected;
			var buttonState = SkillButtonState.Normal;
			var isValid = IsValid();
			if (isInCurrentSelection)
			{
				if (isValid)
				{
					buttonState = SkillButtonState.Selected;
				}
				else
				{
					buttonState = SkillButtonState.InactiveHighlight;
				}
			}
			else
			{
				if (isValid)
				{
					buttonState = SkillButtonState.Normal;
				}
				else
				{
					buttonState = SkillButtonState.Inactive;
				}
			}

			var color = Definition.GetSkillButtonColor(buttonState);
			View.Icon.color = color;
			View.ActionCostText.Color = color;
			// The toggle images always use the Normal colour, so only the icon and the cost text
			// show the state.
			View.ToggleImages.SetColor(Definition.GetSkillButtonColor(SkillButtonState.Normal));
		}

		/// <summary>
		/// Builds the view, wraps it in a ToggleControl and subscribes the handlers; it must be
		/// called once before the button is used.
		/// </summary>
		internal void Init(RectTransform parent, string name, IToggleGroupHandler toggleGroupHandler)
		{
			View = CreateView(parent, name);
			mControl = new ToggleControl(toggleGroupHandler, View.UIEventHandlers, View.ToggleImages);
			mControl.OnSelected += OnSelect;
			mControl.OnDeselected += OnDeselect;
			// The group handler reports changes for every toggle in the group, so the lambda
			// checks for its own control before refreshing.
			toggleGroupHandler.OnValueChanged += (control, selected) =>
			{
				if (control == mControl)
				{
					UpdateVisualState();
				}
			};
			mControl.OnClick += OnClick;
			mControl.OnRightClick += OnRightClick;
			mControl.OnMouseExit += OnMouseExit;
			mControl.OnMouseEnter += OnMouseOver;
			mControl.OnDeselectedSelf += OnDeselectedSelf;
			// Refreshes once at the start so the button has a state colour before any event fires.
			UpdateVisualState();
		}

		/// <summary>
		/// Right-click switches to the default skill, leaves skill mode and then re-runs the
		/// hover preview so the cost display matches the cursor still over this button.
		/// </summary>
		private void OnRightClick()
		{
			mUiController.SelectDefaultSkill();
			mSelection.SetCurrentSkillMode(SkillMode.Undefined);
			mSelection.LeaveSideStepping();
			OnMouseOver();
		}

		/// <summary>
		/// When the selection leaves this toggle, the cost display falls back to the active skill.
		/// </summary>
		private void OnDeselect()
		{
			UpdateActionPointCostToActiveSkill();
		}

		private void OnDeselectedSelf()
		{
			mSelection.ConfirmSkillMode();
		}

		/// <summary>
		/// Leaving the button restores the active skill's cost, ends the hover preview and hides
		/// the tooltip; OnMouseOver does the reverse.
		/// </summary>
		private void OnMouseExit()
		{
			UpdateActionPointCostToActiveSkill();
			mSkillHoverHandler.OnMouseOut();
			HideSkillToolTip();
		}

		private void OnMouseOver()
		{
			UpdateActionPointCostWithBaseSkillCost();
			mSkillHoverHandler.OnMouseOver();
			ShowSkillToolTip();
		}

		private void ShowSkillToolTip()
		{
			View.ToolTip.gameObject.SetActive(true);
		}

		private void HideSkillToolTip()
		{
			View.ToolTip.gameObject.SetActive(false);
		}

		/// <summary>
		/// There are three cases. A valid skill that is not yet selected gets its toggle selected.
		/// An invalid skill enters invalid mode and still selects the toggle. A valid skill that is
		/// already selected confirms the skill mode, so a second click confirms.
		/// </summary>
		private void OnClick()
		{
			mSkillHoverHandler.OnClick();
			if (IsValid() && !mControl.IsSelected)
			{
				Select();
			}
			else if (!IsValid())
			{
				EnterInvalidModeAndSetToggle();
			}
			else
			{
				mSelection.ConfirmSkillMode();
			}
		}

		public void SelectVisually()
		{
			mControl.SelectVisually();
		}

		/// <summary>
		/// Valid only when the active entity is a skill entity and its ValidSkills holds the pair
		/// (Definition, true). A pair with false, or an entity that is not a skill entity, counts
		/// as invalid.
		/// </summary>
		public bool IsValid()
		{
			var skillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			return skillEntity != null && skillEntity.SkillsViewModel.ValidSkills.Contains(new KeyValuePair<SkillDefinition, bool>(Definition, true));
		}

		/// <summary>
		/// Returns an empty string when the active entity has no skill view model.
		/// </summary>
		public string GetFailedConditionDetail()
		{
			var skillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (skillEntity != null)
			{
				return skillEntity.SkillsViewModel.GetResult(Definition).GetFailedConditionDetail();
			}
			return string.Empty;
		}

		/// <summary>
		/// Like IsValid and IsLogicFailing, this returns false when the active entity is not a
		/// skill entity.
		/// </summary>
		public bool IsFailingCostsOnly()
		{
			var skillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			return skillEntity != null && skillEntity.SkillsViewModel.CostsOnlyFailedSkills.Contains(Definition);
		}

		public bool IsLogicFailing()
		{
			var skillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			return skillEntity != null && skillEntity.SkillsViewModel.LogicFailedSkills.Contains(Definition);
		}

		/// <summary>
		/// Parenting with worldPositionStays false makes the view take the parent's layout instead
		/// of keeping its world position.
		/// </summary>
		private SkillToggleView CreateView(RectTransform parent, string name)
		{
			var skillView = new SkillToggleView();

			skillView.gameObject.transform.SetParent(parent, false);
			skillView.gameObject.name = name;

			return skillView;
		}

		/// <summary>
		/// Used when an unusable skill is clicked. The skill is still selected, with skill mode
		/// InvalidSkill, no active target and this button's skill info shown.
		/// </summary>
		public void EnterInvalidModeAndSetToggle()
		{
			EnterInvalidMode();
			Select();
		}
		private void EnterInvalidMode()
		{
			mSelection.SelectSkill(Definition, null, false);
			mSelection.EnterSkillMode(SkillMode.InvalidSkill);
			mSelection.SetActiveTargetAndMoveCamera(null);

			mUiController.SetSkillInfo(this);
		}

		public void Update()
		{
			// Evaluates the base costs and conditions with configuration index 0 and a new
			// ActionCost, then refreshes the text, cost and colour.
			var result = mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(Definition.Activity.Cost, Definition.Activity.Condition, Definition.Id, 0, new ActionCost(), null);
			Update(result);
		}

		public void Select()
		{
			mControl.Select();
		}

		/// <summary>
		/// The steps run in order. It selects the skill, enters its mode and finds the first target
		/// that succeeds. It hands that target to the controller as the dry-run target and
		/// refreshes info and cost. Only then does it make the target active and move the camera.
		/// </summary>
		public void OnSelect()
		{
			mSelection.SelectSkill(Definition, null, false);
			mSelection.EnterSkillModeOfActiveSkill();
			var target = mSelection.TryGetFirstSuccessfullTarget(Definition);
			mUiController.SetDryRunTarget(target);
			mUiController.SetSkillInfoFromActiveSkill();
			UpdateActionPointCostWithBaseSkillCost();
			mSelection.SetActiveTargetAndMoveCamera(target);
		}

		/// <summary>
		/// The label shows the standard action count but is blanked when any rage actions are
		/// needed. For example, StandardActions 2 with RageActions 0 shows "2", and RageActions 1
		/// shows "".
		/// </summary>
		public void SetActionCost(BaseCostsAndConditionsEvaluationResult result)
		{
			if (result.ActionCost.RageActions != 0)
			{
				View.ActionCostText.Text = "";
				return;
			}

			View.ActionCostText.Text = result.ActionCost.StandardActions.ToString();
		}

		/// <summary>
		/// Without an icon, the icon image is hidden and the translated name is shown in its place.
		/// </summary>
		public void UpdateProperties()
		{
			View.Text.Text = LocalizationManager.Translate(Definition.Name);
			if (string.IsNullOrEmpty(Definition.Icon))
			{
				View.Icon.enabled = false;
				View.IconText.Text = View.Text.Text;
				View.IconText.gameObject.SetActive(true);
			}
			else
			{
				View.Icon.enabled = true;
				View.Icon.sprite = mLocalResourceLoader.LoadResource<Sprite>(Definition.Icon);
			}
		}

		/// <summary>
		/// Rebinds this slot to another definition and refreshes it; the group sorting methods use
		/// this to fill a slot.
		/// </summary>
		public void SetFromDefinition(SkillDefinition skillDefinition)
		{
			Definition = skillDefinition;

			var skillCost = new ActionCost();
			var result = mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(Definition.Activity.Cost, Definition.Activity.Condition, Definition.Id, 0, skillCost, null);

			Update(result);
		}
		/// <summary>
		/// Properties go first, then the cost text, then the colour, which reads IsValid for the
		/// current definition.
		/// </summary>
		private void Update(BaseCostsAndConditionsEvaluationResult result)
		{
			UpdateProperties();
			SetActionCost(result);
			UpdateVisualState();
		}

		/// <summary>
		/// Uses the stored configuration index for the active entity, unlike Update, which passes
		/// 0. The cost is pushed only when the evaluation succeeds, so a failing skill leaves the
		/// previous display.
		/// </summary>
		private void UpdateActionPointCostWithBaseSkillCost()
		{
			var cfgIndex = Definition.SkillConfigurationSelection.GetStoredConfig(Definition, mSelection.ActiveEntity.Entity);
			var result = mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(Definition.Activity.Cost, Definition.Activity.Condition, Definition.Activity.Id, cfgIndex, null, null);
			if (result.WasSuccessful)
			{
				UpdateApOfActiveSkill(result.ActionCost, true);
			}
		}

		/// <summary>
		/// A null cost with isHoveredSkill false hands the display back to the skill that is
		/// currently active.
		/// </summary>
		private void UpdateActionPointCostToActiveSkill()
		{
			UpdateApOfActiveSkill(null, isHoveredSkill: false);
		}

		/// <summary>
		/// Does nothing when the active entity has no skill view model.
		/// </summary>
		private void UpdateApOfActiveSkill(ActionCost cost, bool isHoveredSkill)
		{
			var skillEntity = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (skillEntity != null)
			{
				skillEntity.SkillsViewModel.UpdateCurrentSkillActionCost(cost, isHoveredSkill);
			}
		}
	}

	/// <summary>
	/// Holds the skill groups in insertion order; every lookup searches them in that order.
	/// </summary>
	public class Skillbar : IDisposable
	{
		private List<SkillGroup> mSkillGroups = new List<SkillGroup>();

		public IEnumerable<SkillGroup> Groups { get { return mSkillGroups; } }

		public void Add(SkillGroup group)
		{
			mSkillGroups.Add(group);
		}

		/// <summary>
		/// Groups keep their insertion order, and skills inside each group are sorted by
		/// Definition.Order. For example, group A with orders 3 and 1, then group B with order 0,
		/// gives A1, A3, B0.
		/// </summary>
		public List<Skill> GetAllSkills()
		{
			var list = new List<Skill>();
			foreach (var group in Groups)
			{
				foreach (var skill in group.Skills.OrderBy(p => p.Definition.Order))
				{
					list.Add(skill);
				}
			}

			return list;
		}

		/// <summary>
		/// Matches by Id rather than by reference and returns the first match, or null.
		/// </summary>
		public Skill GetSkillByDefinition(SkillDefinition skill)
		{
			return Groups.SelectMany(p => p.Skills).FirstOrDefault(p => p.Definition.Id == skill.Id);
		}

		public SkillGroup GetSkillGroupByConfig(SkillGroupConfig config)
		{
			// Compares the config by reference.
			return Groups.FirstOrDefault(p => p.Config == config);
		}

		public SkillGroup GetSkillGroupOfSkill(Skill skill)
		{
			return Groups.FirstOrDefault(p => p.Skills.Contains(skill));
		}

		public void Update()
		{
			foreach (var g in Groups)
			{
				g.Update();
			}
		}

		/// <summary>
		/// Reorders only a skill that exists and sits in a group whose config has a fixed slot
		/// count.
		/// </summary>
		private void UpdateOrder(KeyValuePair<SkillDefinition, bool> kvp, BindingRepository bindingRepository)
		{
			var skillDefinition = kvp.Key;
			var skill = GetSkillByDefinition(skillDefinition);

			if (skill == null)
			{
				return;
			}

			var group = GetSkillGroupOfSkill(skill);
			if (group == null || group.Config == null || group.Config.VariableSlotCount)
			{
				return;
			}

			group.UpdateOrder(skill);
		}

		/// <summary>
		/// Disposes each group, then clears the list so later lookups find nothing.
		/// </summary>
		public void Dispose()
		{
			foreach (var g in mSkillGroups)
			{
				g.Dispose();
			}

			mSkillGroups.Clear();
		}
	}

	/// <summary>
	/// A row of slot buttons under one view. Sorting writes definitions into existing slots instead
	/// of moving buttons.
	/// </summary>
	public class SkillGroup : IDisposable
	{
		#region Public Fields

		public SkillGroupView View;
		public SkillGroupConfig Config;
		public List<Skill> Skills = new List<Skill>();

		#endregion Public Fields

		#region Private Fields

		private readonly ISelection mSelection;
		private readonly ISkillbarController mSkillbar;

		#endregion Private Fields

		#region Public Constructors

		public SkillGroup(SkillGroupConfig config, ISelection selection, ISkillbarController skillbar)
		{
			Config = config;
			mSelection = selection;
			mSkillbar = skillbar;
		}

		#endregion Public Constructors

		public void Dispose()
		{
			foreach (var s in Skills)
			{
				s.Dispose();
			}

			Skills.Clear();
		}

		private SkillGroupView CreateView(Transform parent)
		{
			var skillView = new SkillGroupView();
			skillView.gameObject.transform.SetParent(parent, false);
			return skillView;
		}

		/// <summary>
		/// The view is created first because the skill buttons are parented to its RectTransform;
		/// the spacing comes last.
		/// </summary>
		public void Init(Transform parent, IToggleGroupHandler toggleGroupHandler, Codify.ICodifiedGameObject spacing)
		{
			View = CreateView(parent);

			CreateSkillsFromToggleGroup(toggleGroupHandler);

			CreateSpacing(spacing);
		}

		/// <summary>
		/// Moves the GameObjects so their sibling order follows Definition.Order; the Skills list
		/// itself keeps its order.
		/// </summary>
		public void ReorderSkillButtons()
		{
			var sortedSkills = Skills.OrderBy(o => o.Definition.Order).ToList();
			var i = 0;
			foreach (var skill in sortedSkills)
			{
				skill.View.gameObject.transform.SetSiblingIndex(i);
				i++;
			}
		}

		public void Add(Skill skill)
		{
			Skills.Add(skill);
		}

		private void CreateSkillsFromToggleGroup(IToggleGroupHandler toggleGroupHandler)
		{
			// Creates one button per slot, named "SkillToggle 0", "SkillToggle 1" and so on. Each
			// starts without a definition until SetFromDefinition fills it.
			for (int i = 0; i < Config.NumberOfSlots; i++)
			{
				var name = string.Format("SkillToggle {0}", i);
				var skill = new Skill(mSelection, mSkillbar, null);
				skill.Init(View.RectTransform, name, toggleGroupHandler);
				Skills.Add(skill);
			}
		}

		private void CreateSpacing(Codify.ICodifiedGameObject spacing)
		{
			// Clones the spacing object Config.Spacing times; zero adds none.
			for (int i = 0; i < Config.Spacing; i++)
			{
				spacing.CloneAndActivate();
			}
		}

		/// <summary>
		/// A null skill is ignored. Otherwise the button is disposed, destroying its view, before
		/// it is removed from the list.
		/// </summary>
		public void DeleteSkill(Skill skill)
		{
			if (skill == null)
			{
				return;
			}

			skill.Dispose();
			Skills.Remove(skill);
		}

		public void Update()
		{
			foreach (var skill in Skills)
			{
				skill.Update();
			}
		}

		/// <summary>
		/// Sort modes other than ByOrder and FixSlot leave the slots untouched.
		/// </summary>
		public void UpdateOrder(Skill skill)
		{
			switch (Config.SortBy)
			{
				case SkillGroupConfig.SortMode.ByOrder:
					{
						SortByOrder(skill);
						break;
					}
				case SkillGroupConfig.SortMode.FixSlot:
					{
						SortByFixSlot(skill);
						break;
					}
				default:
					break;
			}
		}

		/// <summary>
		/// Writes into the slot given by SkillGroupEntryIndex. With 4 slots, index 2 fills the
		/// third slot, and index 4 does nothing.
		/// </summary>
		private void SortByFixSlot(Skill skill)
		{
			if (skill.Definition.SkillGroupEntryIndex < Skills.Count)
			{
				Skills[skill.Definition.SkillGroupEntryIndex].SetFromDefinition(skill.Definition);
			}
		}

		private void SortByOrder(Skill skill)
		{
			var selectedViewData = mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity;
			if (selectedViewData == null)
			{
				return;
			}
			// The slot is the skill's rank among the active entity's available skills in this
			// group, sorted by Order. For example, orders 5, 2 and 8 with this skill at 8 give
			// index 2, the third slot.
			var index = selectedViewData.SkillsViewModel.AvailableSkills.Where(s => s.SkillGroupId == Config.GroupId).OrderBy(s => s.Order).IndexOf(s => s == skill.Definition);

			// A rank past the last slot is dropped.
			if (index >= Skills.Count)
			{
				return;
			}

			Skills[index].SetFromDefinition(skill.Definition);
		}
	}
}
