/*
 * Drives one world-map entry for a rebel squad. The constructor wraps the given GameObject in a
 * FullGroupEntryView and hides its row template. Setup then binds squad properties to the name and
 * absence label, and creates or destroys one cloned row per rebel as the bound collection changes.
 * The entry is shown only while at least one rebel exists. Pointer events show a tooltip and, on
 * click, switch the world map to the rebel state and select the squad, and selection changes set
 * the entry's toggle. Dispose removes the selection handler and destroys the view object.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UIController.WorldMapUI;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.EventSystems;
using static RENSAREN.Client.UserInterface.WorldMapUIView.RebelPanelView;
using static RENSAREN.Client.UserInterface.WorldMapUIView.RebelPanelView.FullGroupEntryView.GroupEntryView;

namespace RENSAREN.Client.UIController
{
    public class RebelSquadEntryUIController : AnUIController
    {
        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance mGameworldInstance;
        private readonly IRebelSquadViewModel mRebelSquadViewModel;

        private ISelection mSelection;

        private IVisualMetaAgentEntity mPlayerVisualEntity;

        private readonly IWorldMapStateController mWorldMapStateController;

        private readonly TooltipUiController mWorldMapTooltipUIController;

        private readonly EntryView mRebelSectionViewTemplate;

        /// <summary>
        /// Maps each rebel view model to the row cloned for it in OnRebelAdded, so OnRebelRemoved
        /// can find and destroy exactly that row.
        /// </summary>
        private readonly Dictionary<IRebelViewModel,EntryView> mRebelSectionViews = new Dictionary<IRebelViewModel, EntryView>();
        private readonly LocalResourceLoader mLocalResourceLoader;
        private INavigableViewModel mNavigableViewModel;

        public RebelSquadEntryUIController(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworldInstance, 
            GameObject instance, 
            IRebelSquadViewModel rebelSquadViewModel, 
            ISelection selection, 
            IVisualMetaAgentEntity playerVisualEntity,
            IWorldMapStateController worldMapStateController,
            TooltipUiController worldMapTooltipUIController)
            : base(instance)
        {
            mPlayerVisualEntity = playerVisualEntity;
            mWorldMapStateController = worldMapStateController;
            mWorldMapTooltipUIController = worldMapTooltipUIController;
            mSelection = selection;
            mRebelSquadViewModel = rebelSquadViewModel;
            RebelSquadEntryView = new FullGroupEntryView(instance);
            // The group's single Entry serves as the row template. It is deactivated so it is only
            // a clone source and never shows as a row itself.
            mRebelSectionViewTemplate = RebelSquadEntryView.GroupEntry.Entry;
            mRebelSectionViewTemplate.gameObject.SetActive(false);
            mGameworldInstance = gameworldInstance;
            mLocalResourceLoader = new LocalResourceLoader();
        }

        public FullGroupEntryView RebelSquadEntryView { get; private set; }

        public override void Setup()
        {
            base.Setup();

            // Clearing before registering makes the bindings below the repository's whole set for
            // this Setup call.
            BindingRepository.Clear();

            // OnRebelAdded receives a repository for the new rebel's own bindings, and
            // OnRebelRemoved receives the rebel that left.
            BindingRepository.BindHierarchical<IRebelViewModel>(mRebelSquadViewModel.RebelViewModels, OnRebelAdded, OnRebelRemoved);

            BindingRepository.Bind(mRebelSquadViewModel.SquadName, n =>
            {
                RebelSquadEntryView.GroupEntry.SquadName.Text = LocalizationManager.Translate(n);
            });

            // Both flags arrive together, so the absence label is visible when either one is true.
            BindingRepository.MultiValue(mRebelSquadViewModel.IsRecovering, mRebelSquadViewModel.IsDeployed, UpdateFeedbackVisibility);

            // A change to either timer redraws the label text with both current values.
            BindingRepository.MultiValue(mRebelSquadViewModel.RecoveryTimeLeft, mRebelSquadViewModel.DeploymentTimeLeft, UpdateAbsenceText);

            // The hint value itself is ignored. A change only triggers a redraw from the current
            // timer values.
            BindingRepository.Bind(mRebelSquadViewModel.DeploymentHint, hint =>
            {
                UpdateAbsenceText(mRebelSquadViewModel.RecoveryTimeLeft.Value, mRebelSquadViewModel.DeploymentTimeLeft.Value);
            });
            
            // As with the hint, the new icon path is unused here, and the change only redraws the
            // absence text.
            BindingRepository.Bind(mRebelSquadViewModel.IconPath,hint =>
            {
                UpdateAbsenceText(mRebelSquadViewModel.RecoveryTimeLeft.Value, mRebelSquadViewModel.DeploymentTimeLeft.Value);
                
            });

            RebelSquadEntryView.GroupEntry.UIEventHandlers.OnPointerClickEvent += OnPointerClick;
            RebelSquadEntryView.GroupEntry.UIEventHandlers.OnPointerEnterEvent += OnPointerEnter;
            RebelSquadEntryView.GroupEntry.UIEventHandlers.OnPointerExitEvent += OnPointerExit;
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            // Initialize runs after every binding and handler is registered.
            BindingRepository.Initialize();

            // With an empty rebel collection no add callback fires, so this call sets the initial
            // visibility (hidden in that case).
            OnNumberOfRebelsChanged();
        }

        private void OnPointerExit(PointerEventData eventData)
        {
            RebelSquadEntryView.ToolTip.gameObject.SetActive(false);
        }

        private void OnPointerEnter(PointerEventData eventData)
        {
			// The tooltip text is a fixed key, translated again on every pointer enter.
			RebelSquadEntryView.ToolTipText.Text = LocalizationManager.Translate("Meta.ContactRebels.Name");
            RebelSquadEntryView.ToolTip.gameObject.SetActive(true);
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            // The toggle is on only while the active entity is this squad's entity, and it is
            // turned off for any other selection.
            RebelSquadEntryView.GroupEntry.Toggle.isOn = mSelection.ActiveEntity.Entity == mRebelSquadViewModel.RebelSquadEntity;
        }

        public override void SetInteractable(bool interactable)
        {
            base.SetInteractable(interactable);
            if (!interactable)
            {
                // Disabling interaction turns off every toggle in the shared group, not only this
                // entry's toggle.
                RebelSquadEntryView.GroupEntry.Toggle.group.SetAllTogglesOff();
            }
        }

        private void OnPointerClick(PointerEventData eventData)
        {
            // Clicking an already selected squad is a no-op, so the world map state is not
            // re-entered.
            if (mSelection.ActiveEntity.Entity == mRebelSquadViewModel.RebelSquadEntity)
                return;
              
            mNavigableViewModel = null;
            // The world map switches to the rebel state before the squad is selected.
            mWorldMapStateController.GotoRebels();

            mSelection.SetActiveEntity(mRebelSquadViewModel.RebelSquadVisualEntity, true, false);
            
        }

        private void OnRebelAdded(IRebelViewModel rebelViewModel, BindingRepository bindingRepository)
        {
            // The clone is activated and placed under the template's parent. Passing false keeps
            // its local layout rather than its world position.
            var rebelSectionView = new EntryView(mRebelSectionViewTemplate.CloneAndActivate());
            mRebelSectionViews[rebelViewModel] = rebelSectionView;
            rebelSectionView.gameObject.transform.SetParent(mRebelSectionViewTemplate.gameObject.transform.parent, false);

            bindingRepository.Bind(rebelViewModel.RebelName, name =>
            {
                rebelSectionView.Name.Text = LocalizationManager.Translate(name);
            });
            
            // A null or empty path clears the portrait instead of attempting a load.
            bindingRepository.Bind(rebelViewModel.RebelPortraitPath, portraitPath =>
            {
                LocalResourceLoader loader = new LocalResourceLoader();
                
                if (!string.IsNullOrEmpty(portraitPath))
                {
                    Sprite image = loader.LoadResource<Sprite>(portraitPath);
                    rebelSectionView.Portrait.sprite = image;
                }
                else
                {
                    rebelSectionView.Portrait.sprite = null;
                }
            });

            // Visibility is re-evaluated after each addition; the first rebel makes the entry
            // visible.
            OnNumberOfRebelsChanged();
        }

        private void OnRebelRemoved(IRebelViewModel rebelViewModel)
        {
            // A rebel without a row is ignored, so repeated or unknown removals do nothing.
            if (!mRebelSectionViews.ContainsKey(rebelViewModel))
                return;

            var rebelSectionView = mRebelSectionViews[rebelViewModel];
            mRebelSectionViews.Remove(rebelViewModel);
            UnityEngine.Object.Destroy(rebelSectionView.gameObject);

            // Removing the last rebel hides the whole entry.
            OnNumberOfRebelsChanged();
        }

        private void OnNumberOfRebelsChanged()
        {
            var isRebelAvailable = (mRebelSquadViewModel.RebelViewModels.Count > 0);

            Show(isRebelAvailable);
        }

        private void UpdateAbsenceText(int recoveryTimeLeft, int deploymentTimeLeft)
        {
            // Deployment is checked first. With both IsDeployed and IsRecovering true, the label
            // shows the deployed text with deploymentTimeLeft, and recoveryTimeLeft is not used.
            if (mRebelSquadViewModel.IsDeployed.Value)
            {
                SetAbsenceText(LocalizationManager.Translate("RebelMenu.IsDeployed",deploymentTimeLeft));
            }
            else if (mRebelSquadViewModel.IsRecovering.Value)
            {
                SetAbsenceText(LocalizationManager.Translate("RebelMenu.IsRecovering", recoveryTimeLeft));
            }
            else
            {
                // When neither flag is set, the available text is shown without a number.
                SetAbsenceText(LocalizationManager.Translate("RebelMenu.IsAvailable"));
            }
        }

        private void SetAbsenceText(string formattableString)
        {
            RebelSquadEntryView.GroupEntry.AbsenceText.Text = formattableString;
            // Each text update also makes the label visible; only UpdateFeedbackVisibility hides
            // it again.
            RebelSquadEntryView.GroupEntry.AbsenceText.gameObject.SetActive(true);
        }

        private void UpdateFeedbackVisibility(bool recovering, bool deployed)
        {
            // Example: recovering false and deployed true gives true, so the label is shown.
            RebelSquadEntryView.GroupEntry.AbsenceText.gameObject.SetActive(recovering | deployed);
        }

        public override void Dispose()
        {
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            // Destroys the whole view object built around the constructor's instance, including
            // any cloned rows beneath it.
            UnityEngine.Object.Destroy(RebelSquadEntryView.gameObject);
            base.Dispose();
        }

        public override void Show(bool active)
        {
            base.Show(active);
        }
    }
}
