/*
 * Drives one page of a sequence of license agreements, shown as a panel with a title, a tab table,
 * an accept button and intro and outro tweens. The constructor maps each element to its path in
 * the asset bundle. SetData stores the window data, the trigger and the hide callback, binds the
 * localized title for the current index and hooks the button's click. Accepting either opens a new
 * window for the next agreement through the window controller or, on the last one, fires the
 * stored trigger; both go through the hide-and-execute callback.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.EulaPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.EulaPanel
{
    public class EulaPanelLogic : AParsedUserInterfaceBase, IEulaPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;

        private EulaWindowData mData;
        /// <summary>
        /// Supplied by the caller; OnAcceptClicked hands it the follow-up action instead of running
        /// that action itself.
        /// </summary>
        private Action<Action> mHideAndExecute;
        private ITriggerableElement mTriggerableElement;

        public ILogicPanel EulaPanel { get; private set; }
        public ILogicTable TabsTable { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicLabel Title { get; private set; }
        public ILogicGameObject ButtonGroup { get; private set; }
        public ILogicButton Button { get; private set; }

        public EulaPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/EulaPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            EulaPanel = new LogicPanel(null, "/EulaPanel/EulaPanel");
            Panel = EulaPanel;
            TabsTable = new LogicTable(EulaPanel, "/EulaPanel/FrameGroup/TabsTable");
            LogicElementList.Add(TabsTable);
            EulaPanel.Children.Add(TabsTable);
            IntroTween = new LogicTweener(EulaPanel, "/EulaPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            EulaPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(EulaPanel, "/EulaPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            EulaPanel.Children.Add(OutroTween);
            Title = new LogicLabel(EulaPanel, "/EulaPanel/Title");
            LogicElementList.Add(Title);
            EulaPanel.Children.Add(Title);
            ButtonGroup = new LogicGameObject(EulaPanel, "/EulaPanel/ButtonGroup");
            LogicElementList.Add(ButtonGroup);
            EulaPanel.Children.Add(ButtonGroup);
            // Button's path lies under ButtonGroup, but its logic parent is the panel itself, like
            // every other element here.
            Button = new LogicButton(EulaPanel, "/EulaPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            EulaPanel.Children.Add(Button);
        }

        public override void Dispose()
        {
            // mAnimations is null if SetData was never called.
            if (mAnimations != null) mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(EulaWindowData data, ITriggerableElement triggerableElement, Action<Action> hideAndExecute, IUIContext uiContext)
        {
            mTriggerableElement = triggerableElement;
            mHideAndExecute = hideAndExecute;
            mData = data;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            // The title key is one-based: EulaIndex 0 binds "EulaPanel_Title_1", and index 2 binds
            // "EulaPanel_Title_3".
            mBindings.BindLocalizedTextOnce("EulaPanel_Title_" + (data.EulaIndex + 1), Title.Text());
            // The button starts disabled; nothing in this class enables it again.
            Button.IsEnabled = false;
            mBindings.Click(Button, OnAcceptClicked);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void OnAcceptClicked()
        {
            // With three agreements, indexes 0 and 1 open the next page and index 2 fires the
            // trigger. An empty AvailableEulas gives a bound of -1, so index 0 goes straight to
            // the trigger.
            if (mData.EulaIndex < mData.AvailableEulas.Length - 1) {
                // The next window gets a fresh EulaWindowData that shares the same agreements
                // array, trigger id and controller, with the index advanced by one, and it is
                // shown through the returned Value.
                mHideAndExecute(() => mData.WindowController.CreateDynamicWindow(1376276ul, new EulaWindowData {
                    AvailableEulas = mData.AvailableEulas,
                    EulaIndex = mData.EulaIndex + 1,
                    TriggerId = mData.TriggerId,
                    WindowController = mData.WindowController
                }, mTriggerableElement).Value.Show());
            }
            else
                mHideAndExecute(() => mTriggerableElement.Fire(mData.TriggerId));
        }
    }
}
