/*
 * Drives the ring-shaped context menu for choosing a target hit zone while a skill is in attack
 * mode. Changes to the selection's active entity or current target run Setup. Setup rebuilds the
 * bindings, recreates the menu buttons when the active entity changes, and binds the entity's
 * hit-area chances so each area takes a free button. The current zone is the last chosen one, or
 * else the default area, and it can be changed by hovering, by gamepad navigation or by redrawing.
 * Clicking a button activates the active skill on that zone. All of this shares the button list
 * and the current and last zone fields.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

#endregion

namespace RENSAREN.Client.UIController.BattleUI
{
    public class TargetZoneUiController
    {
        private readonly ISelection mSelection;
        private readonly TargetSkillCostPanelView mTargetSkillCostPanelView;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly IInputManager mInputManager;
        private readonly LocalResourceLoader mLocalResourceLoader = new LocalResourceLoader();
        /// <summary>
        /// True only while target zones are enabled and the skill mode is Attack. It is exposed
        /// read-only through IsVisible.
        /// </summary>
        private readonly ObservableBool mIsVisible = new ObservableBool(false);
        private readonly BindingRepository mBindingRepository = new BindingRepository();
        /// <summary>
        /// Holds one entry per used menu segment, and stays null until the first CreateTargetAreas
        /// call. An entry whose TargetHitAreaComponent is null is a free slot.
        /// </summary>
        private List<TargetAreaButton> mInUseContextMenuButtonViews;
        /// <summary>
        /// The zone currently treated as selected. DrawTargetZones and AddTargetHitArea derive it
        /// from mLastTargetArea.
        /// </summary>
        private Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent mCurrentTargetArea;
        /// <summary>
        /// The zone last passed to SelectTargetZone. It is cleared when the target entity changes,
        /// so the default zone applies again.
        /// </summary>
        private Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent mLastTargetArea;
        /// <summary>
        /// Setup compares against this entity so that buttons are rebuilt only when the active
        /// entity actually changes.
        /// </summary>
        private Entity mLastActiveEntity;
        private Entity mLastTarget;

        public TargetZoneUiController(TargetSkillCostPanelView targetSkillCostPanelView, Camera uiCamera,
            ISelection selection, IVisualEntityRegistry visualEntityRegistry, IInputManager inputManager,
            IUnityUIManager uiManager)
        {
            // Everything starts hidden, and DrawTargetZones decides visibility once Setup runs.
            targetSkillCostPanelView.TargetZoneGroup.gameObject.SetActive(false);
            targetSkillCostPanelView.TargetZoneGroup.TargetPoint.gameObject.SetActive(false);
            targetSkillCostPanelView.PreventMouseEventsPanel.gameObject.SetActive(false);
            targetSkillCostPanelView.Anchor.TargetCamera = uiCamera;
            mTargetSkillCostPanelView = targetSkillCostPanelView;
            mSelection = selection;
            mVisualEntityRegistry = visualEntityRegistry;
            mInputManager = inputManager;

            // The panel is moved onto the medium UI layer and placed behind that layer's other
            // objects.
            var layer = uiManager.GetLayer(PrivivioUILayerId.Medium);
            layer.TransferObject(targetSkillCostPanelView.gameObject);
            layer.MoveToBack(targetSkillCostPanelView.gameObject);

            // Both handlers are removed again in Dispose.
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            mSelection.CurrentTarget.OnTargetChanged += OnTargetChanged;

            mTargetSkillCostPanelView.Anchor.enabled = true;
            Setup();
        }

        public IObservableValue<bool> IsVisible
        {
            get { return mIsVisible; }
        }

        /// <summary>
        /// The last zone is reset only for a non-null target entity that differs from the previous
        /// one. Setup runs in every case, including a null or non-SelectedTarget sender.
        /// </summary>
        private void OnTargetChanged(object sender, EventArgs e)
        {
            var targetChanger = sender as SelectedTarget;

            if (targetChanger?.Entity != null && targetChanger.Entity != mLastTarget)
            {
                mLastTargetArea = null;
                mLastTarget = targetChanger.Entity;
            }

            Setup();
        }

        private void OnActiveEntityChanged(object sender, EventArgs eventArgs)
        {
            Setup();
        }

        /// <summary>
        /// Navigation is disposed before it is reconfigured, because Setup runs this on every
        /// selection change. It then uses the target-zone axes, remembers the last entry and always
        /// keeps one entry selected.
        /// </summary>
        private void InitializeGamepadScript(
            TargetSkillCostPanelView.TargetZoneGroupView.ContextMenuView contextMenuView)
        {
            var navigation = contextMenuView.ContextMenuUiNavigationComponent;
            navigation.Dispose();
            navigation.HorizontalInputAxisId = RewiredConsts.Action.BattleSkillModeAttack_TargetZoneHorizontal;
            navigation.VerticalInputAxisId = RewiredConsts.Action.BattleSkillModeAttack_TargetZoneVertical;
            navigation.RememberLastSelectedEntry = true;
            navigation.AlwaysHaveOneSelectedElement = true;
            navigation.Initialize(mInputManager, OnGamepadEntrySelected);
        }

        /// <summary>
        /// Maps the GameObject chosen by the gamepad back to its button. Ignored before any buttons
        /// exist or when nothing matches.
        /// </summary>
        private void OnGamepadEntrySelected(GameObject selectedObject)
        {
            if (mInUseContextMenuButtonViews == null)
            {
                return;
            }
            var button =
                mInUseContextMenuButtonViews.FirstOrDefault(
                    p => p.ContextButtonView != null && p.ContextButtonView.gameObject == selectedObject);
            if (button != null)
            {
                SelectTargetZone(button);
            }
        }

        /// <summary>
        /// Every run clears all bindings and rebinds from scratch for the current active entity.
        /// With no active entity nothing is bound, and mLastActiveEntity becomes null, so the next
        /// entity always gets fresh buttons.
        /// </summary>
        private void Setup()
        {
            var visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;

            mBindingRepository.Clear();

            var contextMenuView = mTargetSkillCostPanelView.TargetZoneGroup.ContextMenu;

            InitializeGamepadScript(contextMenuView);

            // The buttons are recreated only when the active entity changes. Otherwise the
            // existing list and its zone assignments are reused.
            if (visualEntity != null && visualEntity.Entity != mLastActiveEntity)
            {
                CreateTargetAreas(contextMenuView);
            }

            if (visualEntity != null)
            {
                mBindingRepository.MultiValue(visualEntity.TargetZonesViewModel.ShowTargetZones, mSelection.SkillMode,
                    DrawTargetZones);
                // The IsBusy value itself is ignored. Any change just redraws with the current
                // zone flag and skill mode.
                mBindingRepository.Bind(mSelection.IsBusy,
                    value => { DrawTargetZones(visualEntity.TargetZonesViewModel.ShowTargetZones.Value, mSelection.SkillMode.Value); });

                // Each entry in TargetHitAreaChances gets a button through AddTargetHitArea, and
                // RemoveTargetHitArea frees that button when the entry goes away.
                mBindingRepository
                    .BindHierarchical(visualEntity.TargetZonesViewModel.TargetHitAreaChances, AddTargetHitArea,
                        RemoveTargetHitArea);

                // Draws once right away instead of waiting for a value change.
                DrawTargetZones(visualEntity.TargetZonesViewModel.ShowTargetZones.Value, mSelection.SkillMode.Value);
            }

            mBindingRepository.Initialize();
            mLastActiveEntity = visualEntity?.Entity;
        }

        /// <summary>
        /// Builds the menu and then replaces the button list with one free entry per used segment.
        /// For example, a count of 4 gives entries 0 to 3, each with a null component.
        /// </summary>
        private void CreateTargetAreas(
            TargetSkillCostPanelView.TargetZoneGroupView.ContextMenuView contextMenuView)
        {
            contextMenuView.ContextMenu.CreateContextMenu();
            contextMenuView.ContextMenuUiNavigationComponent.SetContextCenterButton();
            mInUseContextMenuButtonViews = new List<TargetAreaButton>();

            for (var index = 0; index < contextMenuView.ContextMenu.UsedSegmentCount; index++)
            {
                var targetAreaButton = CreateTargetAreaButton(contextMenuView, index);
                mInUseContextMenuButtonViews.Add(targetAreaButton);
            }
        }

        private TargetAreaButton CreateTargetAreaButton(
            TargetSkillCostPanelView.TargetZoneGroupView.ContextMenuView contextMenuView, int index)
        {
            // The GameObject is named with its index, for example "ContextMenuButton [2]".
            var contextButtonView = new ContextMenuButtonView(contextMenuView.ContextMenu.GetContextButton(index));
            contextButtonView.gameObject.name = $"ContextMenuButton [{index}]";
            return new TargetAreaButton(null, contextButtonView);
        }

        /// <summary>
        /// Only the slot's component is cleared. The view stays in the list so a later
        /// AddTargetHitArea can reuse it.
        /// </summary>
        private void RemoveTargetHitArea(
            KeyValuePair<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent,
                ITargetZoneViewModel> kvp,
            ContextMenuButtonView view)
        {
            var index =
                mInUseContextMenuButtonViews.IndexOf(v => v != null && v.ContextButtonView == view);
            mInUseContextMenuButtonViews[index].TargetHitAreaComponent = null;
        }

        /// <summary>
        /// Takes the last free slot in the list, activates its view and shows the area's chance to
        /// hit and armor. It then replaces the slot with a button bound to this area, and may make
        /// it the current zone. The bindings go into the repository passed in for this entry. With
        /// no free slot, it logs an error and returns null.
        /// </summary>
        private ContextMenuButtonView AddTargetHitArea(
            KeyValuePair<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent,
                ITargetZoneViewModel> kvp,
            BindingRepository bindingRepository)
        {
            var freeTargetAreaButton =
                mInUseContextMenuButtonViews.LastOrDefault(v => v.TargetHitAreaComponent == null);
            if (freeTargetAreaButton == null)
            {
                Logger.Debug.Error("No free targetarea selection button");
                return null;
            }
            freeTargetAreaButton.ContextButtonView.gameObject.SetActive(true);
            var index =
                mInUseContextMenuButtonViews.IndexOf(v => v == freeTargetAreaButton);
            var contextMenuButtonView = freeTargetAreaButton.ContextButtonView;

            // With an empty icon path, the button keeps whatever sprite it already has.
            if (!string.IsNullOrEmpty(kvp.Key.IconPath))
            {
                contextMenuButtonView.Image.sprite = mLocalResourceLoader.LoadResource<Sprite>(kvp.Key.IconPath);
            }
            contextMenuButtonView.ArmorTextObject.gameObject.SetActive(true);
            contextMenuButtonView.ArmorImageObject.gameObject.SetActive(true);
            // ShouldShowArmor turns the armor value into the visibility flag, so the armor text
            // and image are hidden when armor is exactly 0.
            bindingRepository.Bind(kvp.Value.Armor, active =>
            {
                contextMenuButtonView.ArmorTextObject.gameObject.SetActive(active);
                contextMenuButtonView.ArmorImageObject.gameObject.SetActive(active);
            }, ShouldShowArmor);
            // The chance is scaled to a percentage with at least two digits. For example, 0.756
            // gives "76%", 0.05 gives "05%" and 1 gives "100%".
            bindingRepository.Bind(kvp.Value.ChanceToHit, value => contextMenuButtonView.Text.Text = $"{value * 100:##00}%");
            bindingRepository.Bind(kvp.Value.Armor, value => contextMenuButtonView.ArmorText.Text = $"{value}");
            bindingRepository.Click(contextMenuButtonView.Button, () => { ExecuteCommandOnTargetArea(contextMenuButtonView); });

            var newTargetArea = new TargetAreaButton(kvp.Key, contextMenuButtonView);

            // Storing the new button in the slot marks it as used, so later calls will not pick it
            // again.
            mInUseContextMenuButtonViews[index] = newTargetArea;
            contextMenuButtonView.UIEventHandlers.OnPointerEnterEvent += data => OnPointerEnter(contextMenuButtonView);

            // Last Target Area (Entfernung geändert) oder Default Target Area (Neue Bewegung > Default Area ist nicht mehr mitten über Charakter)
            if (
                mLastTargetArea != null && kvp.Key == mLastTargetArea && mCurrentTargetArea == null
            )
            {
                // This restores the zone chosen before the areas were rebuilt. It applies only if
                // no current zone has been set yet in this pass.
                mCurrentTargetArea = kvp.Key;
            }
            else if (mLastTargetArea == null && kvp.Key.IsDefaultHitArea)
            {
                mCurrentTargetArea = kvp.Key;
            }

            // Selects the button at once when this area is the current zone, which focuses the
            // button and updates the view model.
            if (kvp.Key == mCurrentTargetArea)
                SelectTargetZone(newTargetArea);

            if (kvp.Key.IsDefaultHitArea)
            {
                var target = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult?.Target;
                if (target == null)
                {
                    return contextMenuButtonView;
                }
                IVisualEntity targetVisualEntity;
                mVisualEntityRegistry.TryGet(target.Id, out targetVisualEntity);
            }
            return contextMenuButtonView;
        }

        /// <summary>
        /// Any non-zero armor, including negative values, counts as shown.
        /// </summary>
        private bool ShouldShowArmor(float armor)
        {
            return armor != 0f;
        }

        /// <summary>
        /// Hovering a free button, or a view not in the list, does not change the selection.
        /// </summary>
        private void OnPointerEnter(ContextMenuButtonView buttonView)
        {
            var targetArea = GetTargetAreaButtonByView(buttonView);
            if (targetArea == null || targetArea.TargetHitAreaComponent == null)
            {
                return;
            }
            SelectTargetZone(targetArea);
        }

        /// <summary>
        /// Tells the entity's zone view model about the chosen area and gives its button UI focus.
        /// Both the last and current zone are recorded even when there is no active visual entity.
        /// </summary>
        private void SelectTargetZone(TargetAreaButton button)
        {
            var visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;

            if (visualEntity != null)
            {
                visualEntity.TargetZonesViewModel.SetCurrentTargetZone(button.TargetHitAreaComponent);
                UnityEventSystem.Instance.SetSelectedUIElement(button.ContextButtonView.Button.gameObject);
            }
            mLastTargetArea = button.TargetHitAreaComponent;
            mCurrentTargetArea = mLastTargetArea;
        }

        /// <summary>
        /// Shows the panel and the mouse-blocking panel only for enabled zones in Attack mode. It
        /// then picks the current zone: the last chosen one, or else the default area. That zone's
        /// button is found by Id and selected.
        /// </summary>
        private void DrawTargetZones(bool isEnabled, SkillMode skillMode)
        {
            mIsVisible.Value = isEnabled && skillMode == SkillMode.Attack;
            mTargetSkillCostPanelView.TargetZoneGroup.gameObject.SetActive(mIsVisible.Value);
            mTargetSkillCostPanelView.PreventMouseEventsPanel.gameObject.SetActive(mIsVisible.Value);

            if (mIsVisible.Value)
            {
                CharacterVisualStateComponent visualEntityComponent;

                var evaluatorResult =
                    mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;

                if (evaluatorResult?.Target != null &&
                    evaluatorResult.Target.TryGetComponent(out visualEntityComponent))
                {
                    // The target's character visual state gets SetCurrentCth(-1) each time the
                    // zones are drawn visible.
                    visualEntityComponent.SetCurrentCth(-1);
                }

                // Set the initial target area as default
                if (mLastTargetArea == null)
                {
                    var kvp = GetDefaultTargetAreaButton();

                    if (kvp != null)
                        mCurrentTargetArea = kvp.TargetHitAreaComponent;
                }

                // With no current zone set, no button matches and null is returned.
                var targetAreaButton = GetCurrentTargetAreaButton();
                if (targetAreaButton != null)
                {
                    mCurrentTargetArea = targetAreaButton.TargetHitAreaComponent;

                    // Hack!!! Because of the BakingSheet, the buttons might not be interactable until they are clicked or hit enter...
                    var tmpButton = targetAreaButton.ContextButtonView.Button;
                    // The two toggles leave interactable at its original value.
                    tmpButton.interactable = !tmpButton.interactable;
                    tmpButton.interactable = !tmpButton.interactable;

                    SelectTargetZone(targetAreaButton);
                    return;
                }
            }

            // Reached when the zones are hidden or no button matches, so the current zone falls
            // back to the last chosen one.
            mCurrentTargetArea = mLastTargetArea;
        }

        /// <summary>
        /// Returns the first used slot whose area is the default one, or null.
        /// </summary>
        private TargetAreaButton GetDefaultTargetAreaButton()
        {
            return mInUseContextMenuButtonViews.FirstOrDefault(kvp =>
                kvp?.TargetHitAreaComponent != null &&
                kvp.TargetHitAreaComponent.IsDefaultHitArea);
        }

        /// <summary>
        /// Matches by Id rather than by reference, so an area object that was recreated with the
        /// same Id still finds its button.
        /// </summary>
        private TargetAreaButton GetCurrentTargetAreaButton()
        {
            return mInUseContextMenuButtonViews.FirstOrDefault(kvp =>
                kvp?.TargetHitAreaComponent != null &&
                mCurrentTargetArea != null &&
                kvp.TargetHitAreaComponent.Id == mCurrentTargetArea.Id);
        }

        private TargetAreaButton GetTargetAreaButtonByView(ContextMenuButtonView view)
        {
            return mInUseContextMenuButtonViews.FirstOrDefault(v => v != null && v.ContextButtonView == view);
        }

        /// <summary>
        /// Click handler. It does nothing for a free or unknown button, when there is no active
        /// visual entity, or when zones are not shown. Otherwise it activates the active skill at
        /// the last mouse-evaluated position and target, passing the chosen zone's Id.
        /// </summary>
        private void ExecuteCommandOnTargetArea(ContextMenuButtonView buttonView)
        {
            var targetArea = GetTargetAreaButtonByView(buttonView);

            if (targetArea == null || targetArea.TargetHitAreaComponent == null)
            {
                return;
            }

            var visualEntity = mSelection.ActiveEntity.VisualEntity as IVisualEntity;

            if (visualEntity == null)
            {
                return;
            }

            if (!visualEntity.TargetZonesViewModel.ShowTargetZones.Value)
            {
                return;
            }

            mSelection.MissionCommands.ActivateSkill(mSelection.ActiveEntity.ActiveSkill.Skill,
               mSelection.ActiveEntity.ActiveSkill.SkillConfigurationActivityContext,
               mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.TargetPosition,
               mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.Target,
                mSelection.ActiveEntity.ActiveSkill.ExecutingEntity,
                targetArea.TargetHitAreaComponent.Id);

        }

        /// <summary>
        /// Releases the bindings and unsubscribes from the selection events that the constructor
        /// added.
        /// </summary>
        public void Dispose()
        {
            if (mBindingRepository != null)
            {
                mBindingRepository.Dispose();
            }
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            mSelection.CurrentTarget.OnTargetChanged -= OnTargetChanged;
        }

        #region Nested

        /// <summary>
        /// Pairs a menu button view with the hit area it currently shows. The view is fixed, while
        /// a null component marks the slot as free.
        /// </summary>
        private class TargetAreaButton
        {
            public readonly ContextMenuButtonView ContextButtonView;
            public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent TargetHitAreaComponent;

            public TargetAreaButton(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent component,
                ContextMenuButtonView view)
            {
                TargetHitAreaComponent = component;
                ContextButtonView = view;
            }
        }

        #endregion
    }
}
