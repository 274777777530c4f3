/*
 * Builds the logic model of a goal display panel from a prefab path and asset bundle. It exposes a
 * button, an icon, a progress bar with its text, a title and intro/outro tweeners as typed
 * elements. The constructor creates every element under one root panel. SetData must run
 * afterwards to attach the show/hide animations, and Dispose releases the animations, the bindings
 * and then the base.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalDisplayPanel
{
    public class MainGoalDisplayPanelLogic : AParsedUserInterfaceBase, IMainGoalDisplayPanel
    {
        public ILogicPanel MainGoalDisplayPanel { get; private set; }

        public ILogicCheckbox Button { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        public ILogicProgressbar ProgressBar { get; private set; }

        public ILogicLabel ProgressText { get; private set; }

        public ILogicLabel Title { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        private AnimationRepository mAnimations;

        /// <summary>
        /// The base receives the prefab path and bundle, and element creation runs at once, so
        /// every property is set when the constructor returns.
        /// </summary>
        public MainGoalDisplayPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/MainGoalDisplayPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent and also becomes the base class's Panel.
            MainGoalDisplayPanel = new LogicPanel(null, "/MainGoalDisplayPanel/MainGoalDisplayPanel");
            Panel = MainGoalDisplayPanel;

            // Every child takes the same three steps: it is built with the root as parent and a
            // path under the root, added to LogicElementList, and added to the root's Children. A
            // new element needs all three steps to match the others.
            Button = new LogicCheckbox(MainGoalDisplayPanel, "/MainGoalDisplayPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            MainGoalDisplayPanel.Children.Add(Button);
            Icon = new LogicSimpleTexture(MainGoalDisplayPanel, "/MainGoalDisplayPanel/ButtonGroup/ScaleGroup/Button/Icon");
            LogicElementList.Add(Icon);
            MainGoalDisplayPanel.Children.Add(Icon);
            IntroTween = new LogicTweener(MainGoalDisplayPanel, "/MainGoalDisplayPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            MainGoalDisplayPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(MainGoalDisplayPanel, "/MainGoalDisplayPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            MainGoalDisplayPanel.Children.Add(OutroTween);
            ProgressBar = new LogicProgressbar(MainGoalDisplayPanel, "/MainGoalDisplayPanel/ProgressBar");
            LogicElementList.Add(ProgressBar);
            MainGoalDisplayPanel.Children.Add(ProgressBar);
            ProgressText = new LogicLabel(MainGoalDisplayPanel, "/MainGoalDisplayPanel/ProgressBar/Background/ProgressText");
            LogicElementList.Add(ProgressText);
            MainGoalDisplayPanel.Children.Add(ProgressText);
            Title = new LogicLabel(MainGoalDisplayPanel, "/MainGoalDisplayPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            MainGoalDisplayPanel.Children.Add(Title);
        }

        public override void Dispose()
        {
            // mAnimations stays null until SetData runs, so a panel disposed without SetData skips
            // it. mBindings is created with its field and needs no check.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(
            IUpdateDispatcher updateDispatcher
        )
        {
            // The repository is built here, not in the constructor, because it needs the
            // dispatcher passed in.
            mAnimations = new AnimationRepository(updateDispatcher);

            // Ties the show and hide sound resources to IntroTween and OutroTween for this panel.
            // Those tweeners exist because the constructor already ran CreateLogicInstances.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000", IntroTween, OutroTween, this);

            // Both repositories are initialized only after the binding above is registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
