/*
 * Builds a daily-quest dialog: a centered black-screen backdrop and three top anchors at x offsets
 * of -317, 0 and 317, where each quest slot gets a title panel and an entry panel. After
 * construction, SetData fills the slots in order. It also derives an in-progress flag from all
 * entry panels and moves the hard-currency display according to the slots' current achievements.
 * The black screen gets a close callback that hides the scene and resets the view model's new
 * state. Dispose returns the currency display to the back, reports the scene through the dispose
 * callback, then releases the bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.DailyQuestDialogScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.DailyQuestEntryPanel;
using RENSAREN.Client.UserInterface.DailyQuestEntryTitlePanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.DailyQuestDialogScene
{
    public class DailyQuestDialogSceneLogic : ABaseUserInterfaceScene, IDailyQuestDialogScene
    {
        /// <summary>
        /// Per-slot animation delay step, so slot 0 starts at 0, slot 1 at 0.35 and slot 2 at 0.7.
        /// </summary>
        private const float ANIMATION_OFFSET = .35f;
        private readonly Action<IUserInterfaceScene> mOnDipose;

        public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
        public IAnchorWrapper _Anchor_DailyQuest011 { get; private set; }
        public IAnchorWrapper _Anchor_DailyQuest022 { get; private set; }
        public IAnchorWrapper _Anchor_DailyQuest033 { get; private set; }
        public IBlackScreenPanel BlackScreenPanel { get; private set; }

        private readonly IUIContext mUiContext;
        private IDailyQuestOverviewViewModel mViewModel;
        private IBalanceViewModels mBalanceViewModels;
        private IUserHistoryEntry mUserInputAction;

        /// <summary>
        /// Creates its own black-screen panel. The dispose callback and UI context stay unset
        /// unless the three-argument constructor chains through here.
        /// </summary>
        public DailyQuestDialogSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new BlackScreenPanelLogic(null))
        {
        }

        private readonly List<DailyQuestEntryPanelLogic> mSlotPanels = new List<DailyQuestEntryPanelLogic>();
        private readonly BindingRepository mBindings = new BindingRepository();

        public DailyQuestDialogSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel)
            : base(logicRoot)
        {

            _Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0,0), new Vector2(0,0), null, 0);
            BlackScreenPanel = blackscreenpanel;
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, _Anchor_BlackScreen0);
            // Keeps the panel's x and y but forces z to 0.
            BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);
            _Anchor_DailyQuest011 = logicRoot.CreateAnchor("_Anchor_DailyQuest011", UIAnchor.Side.Top, new Vector2(0,0), new Vector2(-317,0), null, 0);
            _Anchor_DailyQuest022 = logicRoot.CreateAnchor("_Anchor_DailyQuest022", UIAnchor.Side.Top, new Vector2(0,0), new Vector2(0,0), null, 0);
            _Anchor_DailyQuest033 = logicRoot.CreateAnchor("_Anchor_DailyQuest033", UIAnchor.Side.Top, new Vector2(0,0), new Vector2(317,0), null, 0);

            // Runs last, after every anchor and the black screen exist.
            InitializeLogic();
        }

        public DailyQuestDialogSceneLogic(ILogicRoot logicRoot, Action<IUserInterfaceScene> onDipose, IUIContext uiContext)
            : this(logicRoot)
        {
            mOnDipose = onDipose;
            mUiContext = uiContext;
        }

        private void InitializeLogic()
        {
            Hidden += OnAllPanelsHidden;
        }

        private void OnAllPanelsHidden()
        {
            // Clearing the entry after disposing means a later Hidden event does nothing.
            if (mUserInputAction == null)
            {
                return;
            }

            mUserInputAction.Dispose();
            mUserInputAction = null;
        }

        /// <summary>
        /// Builds a new array on each read. Its order (left, center, right) is the order slots are
        /// placed in.
        /// </summary>
        private IAnchorWrapper[] DailyQuestAnchors
        {
            get
            {
                return new[] {_Anchor_DailyQuest011, _Anchor_DailyQuest022, _Anchor_DailyQuest033};
            }
        }

        public void SetData(IDailyQuestOverviewViewModel viewModel, IBalanceViewModels balanceViewModels)
        {
            mBalanceViewModels = balanceViewModels;
            mViewModel = viewModel;

            // Slots are placed by position, so the Nth slot goes to the Nth anchor and gets the
            // Nth animation delay.
            var slotEnumerator = mViewModel.Slots.GetEnumerator();
            int index = 0;
            while (slotEnumerator.MoveNext())
            {
                SetupSlot(slotEnumerator.Current, DailyQuestAnchors[index], index);
                index++;
            }

            var isInProgress = new ObservableBool();

            // The flag is true while any entry panel reports in progress. For example, with panels
            // reporting false, true and false, it is true.
            mBindings.MultiBind(e => e.Any(v => v),
                isInProgress.SetValue(),
                mSlotPanels.Select(p => p.IsInProgress).ToArray());

            // The argument holds each slot's current achievement. Whether any of them is null
            // chooses between the two hard-currency moves passed to Alternate.Function.
            mBindings.MultiBind(e => e.Any(Is<IAchievementViewModel>.Null),
                    Alternate.Function(balanceViewModels.HardCurrency.MoveToFront, balanceViewModels.HardCurrency.MoveToBack),
                    viewModel.Slots.Select(s => s.CurrentAchievement).ToArray());

            // Must follow the slot loop, because both the panel list and the in-progress flag
            // depend on the filled slots.
            BlackScreenPanel.SetData(CloseScreen, mSlotPanels.LastAotCompatible(), isInProgress);

            // Called only after all bindings are registered, so every binding is set up at once.
            mBindings.Initialize();
        }

        private void CloseScreen()
        {
            // Hiding raises Hidden, which releases any stored user-history entry.
            Hide();
            mViewModel.ResetIsNew();
        }

        private void SetupSlot(IDailyQuestSlotViewModel slot, IAnchorWrapper anchor, int anchorIndex)
        {
            var titlePanel = new DailyQuestEntryTitlePanelLogic(null);
            var entryPanel = new DailyQuestEntryPanelLogic(null);

            // The title and entry panels share the slot's anchor, with the title added first.
            AddPanel(titlePanel, anchor);
            AddPanel(entryPanel, anchor);

            float animationDelay = ANIMATION_OFFSET * anchorIndex;

            entryPanel.SetData(slot, animationDelay, mUiContext);

            // The title panel follows the entry panel's IsInProgress, so both show the same state.
            titlePanel.SetData(slot, entryPanel.IsInProgress, animationDelay, mUiContext);

            mSlotPanels.Add(entryPanel);
        }

        public override void Dispose()
        {
            // Sends the currency display to the absolute back before the scene reports itself
            // through the callback and drops its bindings.
            mBalanceViewModels.HardCurrency.MoveToAbsoluteBack();
            mOnDipose(this);
            mBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Only the black screen is listed here; slot panels are registered through AddPanel in
        /// SetupSlot.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
            }
        }

        /// <summary>
        /// Lists the backdrop anchor first, then the quest anchors from left to right.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return _Anchor_BlackScreen0;
                yield return _Anchor_DailyQuest011;
                yield return _Anchor_DailyQuest022;
                yield return _Anchor_DailyQuest033;
            }
        }
    }
}
