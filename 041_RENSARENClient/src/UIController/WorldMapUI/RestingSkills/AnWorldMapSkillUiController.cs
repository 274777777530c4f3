/*
 * Drives a panel of world-map skill buttons for whichever entity the shared selection marks as
 * active. It listens to the selection's active-entity, active-skill and target events and to the
 * view model's action-end event. On each entity change it rebinds to that entity's skill view
 * model and keeps the skillbar's buttons marked as valid, logically failed or unaffordable.
 * Clicks, hover and gamepad cycling go through Select, which records mCurrentSkill, and then
 * through SelectSkillWithActiveTarget, which writes the skill and a target into the shared
 * selection. Input maps pushed by callers are kept on a stack so they can be popped again, and
 * Dispose undoes every subscription made in the constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
    /// <summary>
    /// Abstract base; subclasses can override OnClickedSelf, Execute, RemoveAllInputMaps,
    /// IsApplicableActiveEntity and UpdateSelection to change how clicks, map removal and entity
    /// changes are handled.
    /// </summary>
    public abstract class AnWorldMapSkillUiController
        : AnUIController, IWorldMapSkillCallbacks
    {
        protected readonly ISelection mSelection;
        protected readonly IInputManager mInputManager;
        protected readonly AnInventoryUIScene mInventoryUiScene;
        protected readonly IWorldMapViewModel mWorldMapViewModel;
        protected readonly IGlyphBarUiController mGlyphBarUiController;
        protected readonly TooltipUiController mTooltipUiController;
        protected readonly RENSAREN.Client.UserInterface.WorldMapUIView.MetaSkillPanelView mSkillsView;
        protected readonly IDisposable mGlyphBinding;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Holds the map objects returned by PushInputMap, so each pop hands the input manager back
        /// the exact object it returned, newest first.
        /// </summary>
        protected readonly Stack<InputMapObject> mInputMapObjectStack = new Stack<InputMapObject>();
        protected readonly WorldMapSkillbar mSkillbar;
        /// <summary>
        /// Holds the bindings to the active entity's skill collections; BindToEntity clears and
        /// rebuilds it on every rebinding.
        /// </summary>
        private BindingRepository mCharacterBindingRepository = new BindingRepository();
        /// <summary>
        /// The button last chosen through Select, or null when nothing is selected;
        /// CanCurrentSkillBeExecuted, ChangeSkill and the tooltip fallback all test it.
        /// </summary>
        protected WorldMapSkill mCurrentSkill;
        /// <summary>
        /// When true, the next PopInputMap leaves the stack untouched; both PopInputMap and
        /// RemoveAllInputMaps reset it to false.
        /// </summary>
        private bool mBlockNextPopInputMap = false;
        /// <summary>
        /// One handler is shared by every button made in CreateSkillButton, so SetAllTogglesOff
        /// affects the whole panel at once.
        /// </summary>
        private IToggleGroupHandler mToggleGroupHandler;
        public AnWorldMapSkillUiController
            (
                RENSAREN.Client.UserInterface.WorldMapUIView.MetaSkillPanelView skillsView,
                IInputManager inputManager,
                AnInventoryUIScene inventoryUiScene, 
                IWorldMapViewModel worldMapViewModel,
                IGlyphBarUiController glyphBarUiController,
                TooltipUiController tooltipUiController
            )
            : base(skillsView.gameObject)
        {
            mSelection = worldMapViewModel.Selection;
            mInputManager = inputManager;
            mSkillsView = skillsView;
            mToggleGroupHandler = new ToggleGroupHandler();
            mUpdateDispatcher = worldMapViewModel.UpdateDispatcher;
            mSkillbar = new WorldMapSkillbar(mSelection);
            mInventoryUiScene = inventoryUiScene;
            mWorldMapViewModel = worldMapViewModel;
            mGlyphBarUiController = glyphBarUiController;
            mTooltipUiController = tooltipUiController;

            // These four subscriptions are removed again in Dispose; until then the controller
            // keeps reacting to selection and action-end events.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += OnActiveSkillChanged;
            mSelection.CurrentTarget.OnTargetChanged += OnTargetChanged;
            worldMapViewModel.OnActionEndEvent += UpdateSelection;

            // Next-skill glyphs are anchored at the bottom of the panel and previous-skill glyphs
            // at the top, for both the resting and rebel menus; the returned binding is released
            // in Dispose.
            mGlyphBinding = inputManager.Glyphs.Bind(new GlyphBindingDelegate[] 
            {
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RestingSkillSelection_NextRestingSkill, mSkillsView.Anchor_Bottom),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RestingSkillSelection_PreviousRestingSkill, mSkillsView.Anchor_Top),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RebelMenu_NextRebelSkill, mSkillsView.Anchor_Bottom),
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.RebelMenu_PreviousRebelSkill, mSkillsView.Anchor_Top)
            });

            // Binds to the entity that is already active, because OnActiveEntityChanged only
            // reports later changes; if that entity is not an ISkillVisualEntity, the cast yields
            // null and BindToEntity only clears.
            BindToEntity(mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);
        }

        /// <summary>
        /// A null provider calls DisplaySkillInfo(null), which finds no button and hides the
        /// tooltip.
        /// </summary>
        public void SetSkillInfo(ISkillDefinitionProvider skill)
        {
            if (skill == null)
            {
                DisplaySkillInfo(null);
            }
            else
            {
                DisplaySkillInfo(skill.Definition);
            }
        }

        public void Schedule(IUpdatableTask task)
        {
            mUpdateDispatcher.Schedule(task);
        }

        /// <summary>
        /// Clears the chosen skill, resets the selection to its default skill with no target, and
        /// then makes the resting-skill-selected entity the active one.
        /// </summary>
        public virtual void OnClickedSelf(WorldMapSkill skill)
        {
            mCurrentSkill = null;

            SelectSkillWithActiveTarget(null);

            mSelection.SetActiveEntity(mSelection.RestingSkillSelectedEntity.VisualEntity);
        }

        /// <summary>
        /// The skillbar is refreshed after Execute so the button states reflect the new selection.
        /// </summary>
        public void OnClick(WorldMapSkill skill)
        {
            Execute(skill);
            mSkillbar.Update();
        }
        
        /// <summary>
        /// selects and executes the skill
        /// </summary>
        /// <param name="skill">skill that has been clicked</param>
        /// <returns>whether it got executed or not</returns>
        protected virtual bool Execute(WorldMapSkill skill)
        {
            // Select runs first so mCurrentSkill is set even when SelectSkillWithActiveTarget
            // returns early for a skill that is not valid. Self-targeted skills interact with the
            // active entity at once. Inventory-owner skills go through ExecuteCurrentSkill, which
            // proceeds only if the button reports IsSuccessfull. Any other activity returns false
            // and leaves the skill selected, waiting for a target.
            Select(skill);

            SelectSkillWithActiveTarget(skill.ViewModel.SkillDefinition);

            if (skill.ViewModel.SkillDefinition.Activity.IsSelfTargetedActivity())
            {
                mSelection.InteractWith(mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);

                return true;
            }

            if (skill.ViewModel.SkillDefinition.Activity.IsInventoryOwnerActivity())
            {
                ExecuteCurrentSkill();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns silently when no skill is chosen or its button is not successful. The
        /// self-target check reads the skill the selection now holds, not mCurrentSkill.
        /// </summary>
        public void ExecuteCurrentSkill()
        {
            if (!CanCurrentSkillBeExecuted())
                return;

            Select(mCurrentSkill);

            mSelection.SelectSkill(mCurrentSkill.Definition, null, false);

            if (mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsSelfTargetedActivity())
            {
                mSelection.InteractWith(mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);
            }
        }

        public void OnMouseExit(WorldMapSkill skill)
        {
            SetSkillInfo(null);
        }
        
        public void OnMouseOver(WorldMapSkill skill)
        {
            SetSkillInfo(skill);
        }

        /// <summary>
        /// Has an effect only when the last input came from a joystick; it then turns every toggle
        /// in the shared group off.
        /// </summary>
        protected void GamepadMakeToggleGroupInaccessive()
        {
            if (mInputManager.LastControllerWasJoystick())
            {
                mToggleGroupHandler.SetAllTogglesOff();
            }
        }

        /// <summary>
        /// Pops at most one map, and the flag can suppress even that. Clearing mCurrentSkill and
        /// resetting to the default skill happens every time, even with an empty stack.
        /// </summary>
        public void PopInputMap()
        {
            if (mInputMapObjectStack.Count > 0 && !mBlockNextPopInputMap)
            {
                InputMapObject map = mInputMapObjectStack.Pop();
                mInputManager.PopMap(map);
            }

            mCurrentSkill = null;

            SelectSkillWithActiveTarget(null);

            mBlockNextPopInputMap = false;
        }

        /// <summary>
        /// Unlike PopInputMap, this empties the whole stack newest first and also deselects the
        /// current button before dropping it.
        /// </summary>
        public virtual void RemoveAllInputMaps()
        {
            while (mInputMapObjectStack.Count > 0)
            {
                InputMapObject map = mInputMapObjectStack.Pop();
                mInputManager.PopMap(map);                
            }
            mInputMapObjectStack.Clear();

            mCurrentSkill?.DeSelect();
            mCurrentSkill = null;

            SelectSkillWithActiveTarget(null);

			mBlockNextPopInputMap = false;
        }

        /// <summary>
        /// Also clears the event system's selected UI element after the new map is pushed.
        /// </summary>
        public void PushInputMap(params KeyValuePair<InputType, InputMap[]>[] maps)
        {
            InputMapObject lMapObject = mInputManager.PushMap(maps);
            mInputMapObjectStack.Push(lMapObject);
            UnityEventSystem.Instance.SetSelectedUIElement(null);
        }

        protected bool CanCurrentSkillBeExecuted()
        {
            if (mCurrentSkill == null)
                return false;

            return mCurrentSkill.IsSuccessfull;
        }

        /// <summary>
        /// An index at or beyond the skill count, or a null entry, leaves the selection unchanged.
        /// </summary>
        private void SelectSkillByIndex(int index)
        {
            List<WorldMapSkill> lWorldMapSkills = mSkillbar.GetAllSkills();

            if (index >= lWorldMapSkills.Count)
                return;

            WorldMapSkill lWorldMapSkill = lWorldMapSkills[index];

            if (lWorldMapSkill == null)
                return;

            Select(lWorldMapSkill);
        }

        /// <summary>
        /// Wraps around the list. For example, with 5 skills, index 0 and offset -1 give -1, then 5
        /// + (-1) = 4, then 4 % 5 = 4, which is the last skill; index 3 and offset +2 give 5 % 5 =
        /// 0. A skill not in the list has IndexOf -1, so offset +1 lands on the first skill.
        /// </summary>
        private WorldMapSkill GetNextSkill(WorldMapSkill skill, int offset)
        {
            List<WorldMapSkill> lSkills = mSkillbar.GetAllSkills();
            int lIndex = lSkills.IndexOf(skill);
            // Make sure we are staying within the bounds of the skills array
            lIndex += offset;
            if (lIndex < 0)
                lIndex = lSkills.Count + lIndex;
            lIndex = lIndex % lSkills.Count;
            WorldMapSkill lSkillInSameRole = lSkills[lIndex];
            return lSkillInSameRole;
        }


        /// <summary>
        /// With no current skill the offset is ignored and the first skill is selected; a null or
        /// empty list selects nothing.
        /// </summary>
        public void ChangeSkill(int offset)
        {
            if (mCurrentSkill == null)
            {
                List<WorldMapSkill> lSkills = mSkillbar.GetAllSkills();
                if (lSkills != null && lSkills.Any())
                {
                    WorldMapSkill lWorldMapSkill = lSkills.First();

                    Select(lWorldMapSkill);
                }
                return;
            }

            WorldMapSkill lSkill = GetNextSkill(mCurrentSkill, offset);
            Select(lSkill);
        }

        /// <summary>
        /// Records the button before selecting it, so mCurrentSkill always matches the button last
        /// chosen through this method.
        /// </summary>
        private void Select(WorldMapSkill skill)
        {
            mCurrentSkill = skill;
            skill.Select();
        }

        /// <summary>
        /// Acts only while the rebel-menu or resting-skill-selection map is active. It prefers the
        /// first successful skill and falls back to index 0 whatever that skill's state; an empty
        /// skillbar selects nothing.
        /// </summary>
        public void SelectFirstSkill()
        {
            if (!mInputManager.IsInputMapActive(WorldMapInputMaps.RebelMenu) &&
                !mInputManager.IsInputMapActive(WorldMapInputMaps.RestingSkillSelection))
                return;

            WorldMapSkill lWorldMapSkill = mSkillbar.GetFirstSuccessfullSkill();
            if (lWorldMapSkill == null)
            {
                SelectSkillByIndex(0);
            }
            else
            {
                Select(lWorldMapSkill);
            }
        }

        /// <summary>
        /// On Character changed update skills
        /// </summary>
        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            // Nothing happens until the new active entity has a visual entity.
            if (mSelection.ActiveEntity?.VisualEntity == null)
                return;

            // For an entity a subclass rejects, the old bindings stay in place and only the
            // skillbar is refreshed.
            if (!IsApplicableActiveEntity())
            {
                mSkillbar.Update();
                return;
            }
            
            BindToEntity(mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity);

            mSkillbar.Update();

            // we could reuse the view that we use for tower defense, so if we are in WorldMap
            // the title needs to be updated
            var titleName = mSelection.ActiveEntity.Entity.HasComponent<IsPlayerAgentComponent>()
                ? LocalizationManager.Translate("Meta.RestingSkills")
                : "";
            mSkillsView.Title.Text = $"{titleName} {LocalizationManager.Translate(mSelection.ActiveEntity.VisualEntity.DisplayName)}";

            // On a gamepad the toggles are switched off first, the UI focus is cleared while a
            // menu map is active, and then GamepadSelectFirstSkill picks a skill, so a new entity
            // starts with one button chosen.
            GamepadMakeToggleGroupInaccessive();

            if (mInputManager.IsInputMapActive(WorldMapInputMaps.RebelMenu) ||
                mInputManager.IsInputMapActive(WorldMapInputMaps.RestingSkillSelection))
            {
                UnityEventSystem.Instance.SetSelectedUIElement(null);
            }

            GamepadSelectFirstSkill();
        }

        /// <summary>
        /// Accepts every entity by default; an override returning false skips rebinding and
        /// retitling.
        /// </summary>
        protected virtual bool IsApplicableActiveEntity()
        {
            return true;
        }

        /// <summary>
        /// Ignored while the panel is hidden. Otherwise it highlights the button for the
        /// selection's active skill visually, without changing mCurrentSkill.
        /// </summary>
        private void OnTargetChanged(object sender, EventArgs e)
        {
            if (!mSkillsView.gameObject.activeSelf)
            {
                return;
            }

            if (mCurrentSkill != null)
            {
                SkillDefinition definition = mSelection.ActiveEntity.ActiveSkill.Skill;
                if (definition != null)
                {
                    WorldMapSkill worldMapSkill = mSkillbar.GetSkillByDefinition(definition);
                    if (worldMapSkill != null)
                    {
                        worldMapSkill.SelectVisually();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing first stops the previous entity's callbacks. Initialize runs even when
        /// visualEntity is null, so the repository is left empty.
        /// </summary>
        private void BindToEntity(ISkillVisualEntity visualEntity)
        {
            mCharacterBindingRepository.Clear();

            if (visualEntity != null)
            {
                

                // Each available skill view model gets a button from CreateSkillButton; when it is
                // removed, DeleteSkillButton receives whatever that call returned, null for skills
                // outside the meta group.
                mCharacterBindingRepository.BindHierarchical<ISkillViewModel, WorldMapSkill>(visualEntity.SkillsViewModel.AvailableSkillViewModels, CreateSkillButton, DeleteSkillButton);

                // The three status collections map to three button states. Their removal handlers
                // do nothing, so a button keeps its last state until another collection reports
                // its definition.
                mCharacterBindingRepository.BindHierarchical<KeyValuePair<SkillDefinition, bool>>(visualEntity.SkillsViewModel.ValidSkills, UpdateValidSkill, pair => { });
                mCharacterBindingRepository.BindHierarchical<SkillDefinition>(visualEntity.SkillsViewModel.LogicFailedSkills, UpdateLogicFailedSkill, pair => { });
                mCharacterBindingRepository.BindHierarchical<SkillDefinition>(visualEntity.SkillsViewModel.CostsOnlyFailedSkills, UpdateCostsOnlyFailedSkill, pair => { });
                mCharacterBindingRepository.Bind(visualEntity.SkillsViewModel.SkillUpdateFinished, OnSkillUpdateFinished);

                // Bound per entity so hover changes restore the tooltip of the current skill.
                mCharacterBindingRepository.Bind(mWorldMapViewModel.CurrentlyHoveredNode, OnHoveredNodeChanged);
            }

            mCharacterBindingRepository.Initialize();
        }

        /// <summary>
        /// Skills with no button, such as those outside the meta group, are skipped.
        /// </summary>
        private void UpdateCostsOnlyFailedSkill(SkillDefinition definition, BindingRepository bindingRepository)
        {
            WorldMapSkill worldMapSkill = mSkillbar.GetSkillByDefinition(definition);
            if (worldMapSkill != null)
            {
                worldMapSkill.Update(SkillEvalResult.NotAffordable);
            }
        }

        private void UpdateLogicFailedSkill(SkillDefinition definition, BindingRepository bindingRepository)
        {
            WorldMapSkill worldMapSkill = mSkillbar.GetSkillByDefinition(definition);
            if (worldMapSkill != null)
            {
                worldMapSkill.Update(SkillEvalResult.LogicallyFailed);
            }
        }

        /// <summary>
        /// The bool in the pair is not read; any entry that reaches this handler marks its button
        /// Successfull.
        /// </summary>
        private void UpdateValidSkill(KeyValuePair<SkillDefinition, bool> kvp, BindingRepository bindings)
        {
            SkillDefinition definition = kvp.Key;
            WorldMapSkill worldMapSkill = mSkillbar.GetSkillByDefinition(definition);
            if (worldMapSkill != null)
            {
                worldMapSkill.Update(SkillEvalResult.Successfull);
            }
        }

        /// <summary>
        /// Reacts only when the hover leaves all nodes. It then shows the current skill's tooltip
        /// if the panel is visible and a skill is chosen, and otherwise hides the tooltip.
        /// </summary>
        private void OnHoveredNodeChanged(IVisualWorldMapNodeEntity visualWorldMapNodeEntity)
        {
            if (visualWorldMapNodeEntity == null)
            {
                SkillDefinition display = (GameObject.activeSelf && mCurrentSkill != null) ? mCurrentSkill.Definition : null;
                DisplaySkillInfo(display);
            }
        }

        /// <summary>
        /// The bool argument is not used; every finished update triggers a skillbar refresh.
        /// </summary>
        private void OnSkillUpdateFinished(bool obj)
        {
            mSkillbar.Update();
        }
        
        /// <summary>
        /// Only skills in the meta skill group get a button. Others return null, so they never
        /// appear in the skillbar, and DeleteSkillButton later ignores them.
        /// </summary>
        private WorldMapSkill CreateSkillButton(ISkillViewModel skillViewModel, BindingRepository bindingRepository)
        {
            if (skillViewModel.SkillDefinition.SkillGroupId != GameLogicIDs.SkillGroups.MetaSkillGroup)
                return null;

            // Passes this controller as the button's callbacks, so the button's clicks and hover
            // come back to OnClick, OnMouseOver and the related methods.
            WorldMapSkill lWorldMapSkill = new WorldMapSkill(mSelection, skillViewModel, this);

            lWorldMapSkill.Init(mSkillsView.MetaSkillGroup, mToggleGroupHandler);

            mSkillbar.Add(lWorldMapSkill);

            return lWorldMapSkill;
        }

        private void DeleteSkillButton(ISkillViewModel skillViewModel, WorldMapSkill skill)
        {
            if (skill == null)
                return;

            mSkillbar.DeleteSkill(skill);
        }

        /// <summary>
        /// Used to select a skill what should be executed against the enemy (target will be set) [part of TD logic]
        /// </summary>
        /// <param name="skill"></param>
        protected void SelectSkillWithActiveTarget(SkillDefinition skill)
        {
            // If no skill is given, reset to default skill
            if (skill != null)
            {
                // Check if skill is valid
                if (!(mSelection.ActiveEntity.VisualEntity as ISkillVisualEntity).SkillsViewModel.ValidSkills.Contains(new KeyValuePair<SkillDefinition, bool>(skill, true)))
                    return;

                // If skill is AoE action, set target to null.
                // Apply this only in case of this scene. Otherwise, fore or all out attacks would be deleted because they are 
                // AoE actions as well.
                if (skill.Activity.IsAoEActivity() || skill.Activity.IsPositionActivity())
                {
                    // This branch is reached only for skills whose pair with true is in
                    // ValidSkills; invalid skills returned above, leaving the selection unchanged.
                    // Area and position skills are selected with no target.
                    SelectSkillWithActiveTarget(skill, null);
                    return;
                }

                // Use the first possible target, if there is one.
                var possibleTargets = mSelection.ActiveEntity.ActiveSkill.SuccessfullTargets;

                // The first entry of SuccessfullTargets becomes the target, so that collection's
                // order decides which one is picked; an empty collection selects the skill with no
                // target.
                if (possibleTargets.Count > 0)
                {
                    var target = possibleTargets.First();
                    SelectSkillWithActiveTarget(skill, target.Key);
                }
                else
                {
                    SelectSkillWithActiveTarget(skill, null);
                }
            }
            // If skill has not been set, unset it
            else
            {
                // Clears the target and falls back to the selection's default skill.
                SelectSkillWithActiveTarget(null, null);
            }
        }

        /// <summary>
        /// The target is set before the skill is selected. A null skill selects the default skill,
        /// with the target already cleared or replaced.
        /// </summary>
        private void SelectSkillWithActiveTarget(SkillDefinition skill, IGenericVisualEntity target)
        {
            mSelection.SetCurrentTarget(target);
            if (skill != null)
            {
                mSelection.SelectSkill(skill.Id, null);
            }
            else
            {
                mSelection.SelectDefaultSkill();
            }
        }
        private void OnActiveSkillChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        /// <summary>
        /// Runs on every active-skill change and at the end of each world-map action.
        /// </summary>
        public virtual void UpdateSelection()
        {
            // Nothing happens while no entity is active.
            if (mSelection.ActiveEntity?.Entity == null)
                return;

            // Only the case where the selection holds no skill needs work: the button is
            // deselected and forgotten, and on a gamepad the first skill is chosen again.
            if (mSelection.ActiveEntity.ActiveSkill.Skill == null)
            {
                mCurrentSkill?.DeSelect();
                mCurrentSkill = null;

                if (!GamepadSelectFirstSkill())
                {
                    GamepadMakeToggleGroupInaccessive();
                }
            }
        }

        /// <summary>
        /// selects the first skill on gamepad input
        /// </summary>
        protected bool GamepadSelectFirstSkill()
        {
            // Returns true whenever the last input came from a joystick, even when
            // SelectFirstSkill chose nothing because neither menu map was active.
            if (mInputManager.LastControllerWasJoystick())
            {
                SelectFirstSkill();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null definition, or one with no button, hides the tooltip; otherwise the tooltip shows
        /// that button's view model.
        /// </summary>
        private void DisplaySkillInfo(SkillDefinition skillDefinition)
        {
            WorldMapSkill skill = mSkillbar.GetSkillByDefinition(skillDefinition);
            if (skill != null)
            {
                mTooltipUiController.DisplayItemToolTip(skill.ViewModel);
                mTooltipUiController.Show(true);
            }
            else
            {
                mTooltipUiController.Show(false);
            }
        }

        /// <summary>
        /// Removes the same four handlers the constructor added, then releases the glyph binding,
        /// the entity bindings and the skillbar, and calls base.Dispose last.
        /// </summary>
        public override void Dispose()
        {
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= OnActiveSkillChanged;
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.CurrentTarget.OnTargetChanged -= OnTargetChanged;
            mWorldMapViewModel.OnActionEndEvent -= UpdateSelection;

            mGlyphBinding.Dispose();
            mCharacterBindingRepository.Dispose();
            mSkillbar.Dispose();

            base.Dispose();
        }
    }
}
