/*
 * Drives the shared item info tooltip. The constructor creates one hidden, fully transparent
 * ItemInfoPanelView under the given anchor, and DisplayItemToolTip fills it for a view model and
 * fades it in. Filling resets the header, disposes the pages from the previous call, and picks a
 * main page and a details page by testing the view model's interfaces in a fixed order. Show only
 * drives the alpha animator. Dispose tears down the view, both pages, the animator and the binding
 * repository.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.Animator;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.ResourceLoading;
using System;
using IInventoryItemViewModel = RENSAREN.Client.UserInterface.ViewModels.Inventory.IInventoryItemViewModel;

namespace RENSAREN.Client.UIController.Tooltip
{
    public class TooltipUiController : IDisposable
    {
        public INavigableViewModel ViewModel { get; private set; }

        public TooltipUiController(UnityEngine.RectTransform anchor, IGameworldInstance instance, ISelection selection, IUpdateDispatcher updateDispatcher)
        {
            mSelection = selection;
            mBindings = new BindingRepository();
            mGameworldInstance = instance;
            mLocalResourceLoader = new LocalResourceLoader();
            mView = new ItemInfoPanelView();
            mView.gameObject.transform.SetParent(anchor, false);
            mAlphaAnimator = new UiAlphaAnimator(updateDispatcher, mView.CanvasGroup);
            // Alpha starts at 0 and the object starts inactive, so the first Show(true) fades in
            // from fully transparent.
            mView.CanvasGroup.alpha = 0;
            mView.gameObject.SetActive(false);
        }

        public bool IsActive()
        {
            // Reports the game object's own active flag, not the current alpha.
            return mView.gameObject.activeSelf;
        }

        public void Show(bool show)
        {
            mAlphaAnimator.AnimateTo(show ? 1f : 0f);
        }

        public void Dispose()
        {
            // The view and the pages are nulled after release, so their checks skip them on any
            // later call.
            if (mView != null)
            {
                UnityEngine.Object.Destroy(mView.gameObject);
                mView = null;
            }

            if (mMainPage != null)
            {
                mMainPage.Dispose();
                mMainPage = null;
            }

            if (mDetailsPage != null)
            {
                mDetailsPage.Dispose();
                mDetailsPage = null;
            }

            mAlphaAnimator.Dispose();
            mBindings.Dispose();
        }

        public void DisplayItemToolTip(INavigableViewModel viewModel)
        {
            ViewModel = viewModel;
            mView.Icon.sprite = GetIcon();
            mView.Icon.SetNativeSize();
            // The state bar, its icon, its background and the state text are cleared on every
            // call, so nothing from the previous item carries over.
            mView.StateBar.gameObject.SetActive(false);
            mView.StateIcon.gameObject.SetActive(false);
            mView.StateBarBackground.gameObject.SetActive(false);
            mView.StateText.Text = "";
            mView.Title.Text = LocalizationManager.Translate(viewModel.ItemName);

            // Pages are built after the header and before Show, so the panel is complete when the
            // fade starts.
            SetMainPage();
            SetDetailsPage();
            Show(true);
        }

        private void SetMainPage()
        {
            // The old page is disposed before a new one is built, so entries from the previous
            // tooltip are removed instead of piling up.
            if (mMainPage != null)
            {
                mMainPage.Dispose();
                mMainPage = null;
            }

            // Checks run in order and the first match wins. A view model that matches none of
            // these four leaves mMainPage null.
            if (ViewModel is IInventoryItemViewModel)
            {
                mMainPage = new ItemMainDefault(mView, ViewModel as IInventoryItemViewModel, mGameworldInstance, mSelection);
                return;
            }

            if (ViewModel is IAfflictionViewModel)
            {
                mMainPage = new ItemMainAffliction(mView, ViewModel as IAfflictionViewModel, mGameworldInstance, mSelection);
                return;
            }

            if (ViewModel is ISkillViewModel)
            {
                mMainPage = new ItemMainSkill(mView, ViewModel as ISkillViewModel, mGameworldInstance, mSelection);
                return;
            }

            if (ViewModel is ICharacterBaseStatViewModel)
                mMainPage = new BaseStatMain(mView, ViewModel as ICharacterBaseStatViewModel, mGameworldInstance, mSelection);
        }

        private void SetDetailsPage()
        {
            if (mDetailsPage != null)
            {
                mDetailsPage.Dispose();
                mDetailsPage = null;
            }

            // Order decides the page for view models that match several interfaces. Skill comes
            // first, and the firearm and armor checks come before the general weapon check. Perks
            // and status effects share the character status page.
            if (ViewModel is ISkillViewModel)
            {
                mDetailsPage = new SkillDetails(mView, ViewModel as ISkillViewModel);
                return;
            }

            if (ViewModel is IUIElementViewModel)
            {
                mDetailsPage = new UIElementDetails(mView, ViewModel as IUIElementViewModel);
                return;
            }
            
            if (ViewModel is INodeViewModel)
            {
                mDetailsPage = new NodeDetails(mView, ViewModel as INodeViewModel);
                return;
            }

            if (ViewModel is IRebelSquadViewModel)
            {
                mDetailsPage = new RebelSquadDetails(mView, ViewModel as IRebelSquadViewModel);
                return;
            }

            if (ViewModel is IInventoryItemFirearmViewModel)
            {
                mDetailsPage = new ItemDetailsFirearm(mView, ViewModel as IInventoryItemFirearmViewModel);
                return;
            }

            if (ViewModel is IInventoryItemArmorViewModel)
            {
                mDetailsPage = new ItemDetailsArmor(mView, ViewModel as IInventoryItemArmorViewModel);
                return;
            }

            if (ViewModel is IInventoryItemWeaponViewModel)
            {
                mDetailsPage = new ItemDetailsWeapon(mView, ViewModel as IInventoryItemWeaponViewModel);
                return;
            }

            if (ViewModel is IInventoryItemModificationViewModel)
            {
                mDetailsPage = new ItemDetailsModification(mView, ViewModel as IInventoryItemModificationViewModel);
                return;
            }

            if (ViewModel is IAfflictionViewModel)
            {
                mDetailsPage = new ItemDetailsAffliction(mView, ViewModel as IAfflictionViewModel);
                return;
            }

            if (ViewModel is IPerkViewModel || ViewModel is IStatusEffectViewModel)
            {
                mDetailsPage = new ItemDetailsCharacterStatus(mView, ViewModel as ICharacterStatusViewModel);
                return;
            }

            if (ViewModel is IInventoryItemAdditionalSlotsViewModel)
            {
                mDetailsPage = new ItemDetailsAdditionalSlots(mView, ViewModel as IInventoryItemAdditionalSlotsViewModel);
                return;
            }

            if (ViewModel is ICharacterBaseStatViewModel)
            {
                mDetailsPage = new BaseStatDetail(mView, ViewModel as ICharacterBaseStatViewModel);
                return;
            }

            // Anything not matched above gets the default details page, built from the view model
            // cast to IInventoryItemViewModel.
            mDetailsPage = new ItemDetailsDefault(mView, ViewModel as IInventoryItemViewModel);
        }

        private UnityEngine.Sprite GetIcon()
        {
            // The item's own icon is used when its path is set and loading it returns a sprite.
            // Otherwise a default slot image is used: the double-slot one when IsTwoSlotItem is
            // true, the single-slot one when it is false.
            if (!string.IsNullOrEmpty(ViewModel.IconPath))
            {
                var sprite = mLocalResourceLoader.LoadResource<UnityEngine.Sprite>(ViewModel.IconPath);

                if (sprite != null)
                    return sprite;
            }

            return ViewModel.IsTwoSlotItem
                ? mLocalResourceLoader.LoadResource<UnityEngine.Sprite>("UI/Textures/Misc/DoubleSlot_Default")
                : mLocalResourceLoader.LoadResource<UnityEngine.Sprite>("UI/Textures/Misc/SingleSlot_Default");
        }

        private ItemInfoPanelView mView;
        private readonly LocalResourceLoader mLocalResourceLoader;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly BindingRepository mBindings;
        private readonly ISelection mSelection;
        /// <summary>
        /// Both pages are held as IDisposable because the page types built above differ; null means
        /// no page of that kind is shown.
        /// </summary>
        private IDisposable mDetailsPage;
        private IDisposable mMainPage;
        private UiAlphaAnimator mAlphaAnimator;
    }
}
