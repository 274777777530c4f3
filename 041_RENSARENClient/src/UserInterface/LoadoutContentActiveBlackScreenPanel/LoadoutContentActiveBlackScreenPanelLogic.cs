/*
 * Drives a full-screen overlay with a button that is shown while a content item is selected: the
 * panel's visibility follows a shared observable selection, and clicking the button or going back
 * clears it. While either of two other panels is in a show or hide animation, the button is
 * disabled. Changes flow from the selection through ChangeVisibility into Show or Hide, and once
 * hidden the user-history entry is dropped. SetData must run before the panel is shown, because
 * Show reads the stored selection.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentActiveBlackScreenPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutContentActiveBlackScreenPanel
{
    public class LoadoutContentActiveBlackScreenPanelLogic : AParsedUserInterfaceBase,
        ILoadoutContentActiveBlackScreenPanel
    {
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutContentActiveBlackScreenPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        public LoadoutContentActiveBlackScreenPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadoutContentActiveBlackScreenPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutContentActiveBlackScreenPanel = new LogicPanel(null, "/LoadoutContentActiveBlackScreenPanel/LoadoutContentActiveBlackScreenPanel");
            Panel = LoadoutContentActiveBlackScreenPanel;

            Button = new LogicButton(LoadoutContentActiveBlackScreenPanel, "/LoadoutContentActiveBlackScreenPanel/Button");
            LogicElementList.Add(Button);
            LoadoutContentActiveBlackScreenPanel.Children.Add(Button);
        }

        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        private IObservableVariable<IContentViewModel> mSelectedContent;

        private IUIContext mUiContext;

        public void SetData(IObservableVariable<IContentViewModel> selectedContent, IUserInterfaceBase loadoutContentActivePanel, IUserInterfaceBase loadoutContentInfoPanel, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mSelectedContent = selectedContent;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The button is enabled only when neither panel is animating: ap=false with ip=true
            // gives false, and both false gives true.
            mBindings.MultiBind<bool, bool, bool>(loadoutContentActivePanel.IsShowHideAnimating, loadoutContentInfoPanel.IsShowHideAnimating, Button.Enabled(), (ap, ip) => !ap && !ip);
            // Chained hide steps: once this panel hides, the chain waits on both given panels
            // being hidden, then calls HideFinished and finally removes the history entry.
            mAnimations.OnHide(this).WaitForHidden(loadoutContentActivePanel, loadoutContentInfoPanel).Do(HideFinished).Do(RemoveUserInputAction);

            mBindings.Click(Button, CloseScreen);
            // The selection passes through a not-null check, so any non-null item means visible
            // and null means hidden.
            mBindings.Bind<IContentViewModel, bool>(selectedContent, ChangeVisibility, Is<IContentViewModel>.NotNull);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Setting the shared selection to null reaches ChangeVisibility(false) through the binding
        /// in SetData, which hides the panel; the same method serves as the button click and as the
        /// history entry's action.
        /// </summary>
        private void CloseScreen()
        {
            mSelectedContent.Value = null;
        }

        private IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// Showing adds a history entry, so going back closes the content like a click on the
        /// overlay; the entry is dropped again once the hide has finished.
        /// </summary>
        private void ChangeVisibility(bool visible)
        {
            if (visible)
            {
                Show();
                // The null check keeps repeated shows from stacking several history entries; the
                // entry is given a callback that reads Button.IsEnabled.
                if (mUserInputAction == null)
                    mUserInputAction = mUiContext.UserInputHistory.CreateEntry(CloseScreen, () => Button.IsEnabled, "LoadoutContentActiveBlackScreen.Close");
            }
            else
                Hide();
        }

        /// <summary>
        /// Disposes and clears the entry so the next show creates a fresh one; with no entry
        /// present it does nothing.
        /// </summary>
        private void RemoveUserInputAction()
        {
            if(mUserInputAction != null)
            {
                mUserInputAction.Dispose();
                mUserInputAction = null;
            }
        }

        /// <summary>
        /// Ignores show requests while nothing is selected, so the overlay does not appear without
        /// content to close.
        /// </summary>
        public override void Show()
        {
            if (mSelectedContent.Value != null)
                base.Show();
        }
    }
}
