/*
 * Builds the logic side of a dialog shown with a match outcome: the constructor maps named prefab
 * nodes to logic elements, and SetData then wires the continue button, fills the victory/defeat
 * title, embeds a league progression panel under an anchor node and binds show/hide tweens with
 * sounds. Both repositories are initialised only at the end of SetData, after every binding is
 * registered. Dispose tears down the animation repository if SetData created one, then the
 * bindings, then the base panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.UserInterface.RankedProgressionDialogPanel
{
    /// <summary>
    /// Each wired element is exposed as a read-only property for callers, while its setter stays
    /// private so only CreateLogicInstances assigns it.
    /// </summary>
    public class RankedProgressionDialogPanelLogic : AParsedUserInterfaceBase, IRankedProgressionDialogPanel
    {
        /// <summary>
        /// Created in SetData rather than at construction because it needs the UI context's update
        /// dispatcher; it stays null until then, which Dispose checks for.
        /// </summary>
        private AnimationRepository mAnimations;
        public ILogicPanel RankedProgressionDialogPanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicButton ContinueButton { get; private set; }
        public ILogicGameObject Anchor_LeagueProgression { get; private set; }
        public ILogicSimpleTexture BackgroundStroke { get; private set; }
        public ILogicLabel Title { get; private set; }

        /// <summary>
        /// Created with the instance, unlike mAnimations, so Dispose can release it without a null
        /// check.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public RankedProgressionDialogPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/CombatUI/Panels/RankedProgressionDialogPanel", source)
        {
            // Runs after the base constructor has taken the prefab path and asset bundle, so every
            // element property is set once construction returns.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each element goes into both LogicElementList and the root panel's Children; the root
            // itself has no parent and is stored only as Panel.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            this.RankedProgressionDialogPanel = new LogicPanel(null, "/RankedProgressionDialogPanel/RankedProgressionDialogPanel");
            Panel = this.RankedProgressionDialogPanel;
            IntroTween = new LogicTweener(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            this.RankedProgressionDialogPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            this.RankedProgressionDialogPanel.Children.Add(OutroTween);
            ContinueButton = new LogicButton(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/ContinueButton");
            LogicElementList.Add(ContinueButton);
            this.RankedProgressionDialogPanel.Children.Add(ContinueButton);
            // Parented straight to the root panel even though its path runs through
            // LeagueProgressionGroup, as every element here is a direct child of the root.
            Anchor_LeagueProgression = new LogicGameObject(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/LeagueProgressionGroup/Anchor_LeagueProgression");
            LogicElementList.Add(Anchor_LeagueProgression);
            this.RankedProgressionDialogPanel.Children.Add(Anchor_LeagueProgression);
            BackgroundStroke = new LogicSimpleTexture(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/TitleGroup/BackgroundStroke");
            LogicElementList.Add(BackgroundStroke);
            this.RankedProgressionDialogPanel.Children.Add(BackgroundStroke);
            Title = new LogicLabel(this.RankedProgressionDialogPanel, "/RankedProgressionDialogPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            this.RankedProgressionDialogPanel.Children.Add(Title);
        }

        /// <summary>
        /// Left empty because all setup that needs runtime data happens in SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
            // Intentionally left blank
        }

        public void SetData(
            Action<IUserInterfaceBase, IAnchorWrapper> addPanel,
            IRewardScreenStateViewModel rewardScreenStateViewModel,
            ILeagueProgressionPanel leagueProgressionPanel,
            Action nextAction, bool isWon,
            Action<IUserInterfaceBase> removeAndDisposePanel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mBindings.Click(ContinueButton, nextAction);

            // Passes isWon, the view model's outcome type and the config to the shared
            // victory/defeat title setup, which fills BackgroundStroke and Title.
            MissionEndScreenExtensions.SetupVictoryDefeatTitleElement(isWon, BackgroundStroke, rewardScreenStateViewModel.MatchOutcomeType, Title, uiContext.Config);

            // The child panel is first added at this dialog's anchor node, then set one depth
            // above this panel (a root depth of 4 gives 5), and only after that receives its data
            // and is shown.
            addPanel(leagueProgressionPanel, new DynamicAnchorWrapper(Anchor_LeagueProgression.ConnectorComponent.GameObject));
            leagueProgressionPanel.Panel.Depth = this.RankedProgressionDialogPanel.Depth + 1;
            leagueProgressionPanel.SetData(
                addPanel,
                rewardScreenStateViewModel,
                removeAndDisposePanel,
                uiContext);
            leagueProgressionPanel.Show();

            // Links show and hide to IntroTween and OutroTween with the given sound asset paths;
            // 0.35f is passed alongside the intro tween and 0f alongside the outro tween.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000", IntroTween, 0.35f, OutroTween, 0f, this);

            // Initialisation comes last, after the click and animation bindings above have been
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            // mAnimations is null when SetData never ran, so it is disposed only if present;
            // base.Dispose runs after both repositories are released.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
