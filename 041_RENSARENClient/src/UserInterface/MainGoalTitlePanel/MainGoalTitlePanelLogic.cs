/*
 * Wraps a title panel from an asset bundle the same way as the rewards panel, with a title label
 * instead of a content table. SetData takes the main goal view model and a UI context. It binds
 * the label to the title of the active achievement and registers an animation sequence on the same
 * observable. When a non-null achievement arrives, the sequence plays the hide sound and the outro
 * tween, waits, and then plays the show sound and the intro tween. Both repositories are
 * initialized only after everything is registered. Dispose follows the same order as the rewards
 * panel and checks for null on animations never created.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalTitlePanel
{
    public class MainGoalTitlePanelLogic : AParsedUserInterfaceBase, IMainGoalTitlePanel
    {
        public ILogicPanel MainGoalTitlePanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicLabel Title { get; private set; }

        private AnimationRepository mAnimations;

        private readonly BindingRepository mBindings = new BindingRepository();
        public MainGoalTitlePanelLogic(UnityEngine.AssetBundle source) : base(@"UserInterface/MetaUI/Panels/MainGoalTitlePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child is registered in both this list and the panel's Children, as in the
            // rewards panel.
            LogicElementList = new List<ILogicElement>();
            MainGoalTitlePanel = new LogicPanel(null,@"/MainGoalTitlePanel/MainGoalTitlePanel");
            Panel = MainGoalTitlePanel;
            IntroTween = new LogicTweener(MainGoalTitlePanel, @"/MainGoalTitlePanel/IntroTween");
            LogicElementList.Add(IntroTween);
            MainGoalTitlePanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(MainGoalTitlePanel, @"/MainGoalTitlePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            MainGoalTitlePanel.Children.Add(OutroTween);
            Title = new LogicLabel(MainGoalTitlePanel, @"/MainGoalTitlePanel/Title");
            LogicElementList.Add(Title);
            MainGoalTitlePanel.Children.Add(Title);
        }

        public override void Dispose()
        {
            // Null until SetData supplies the UI context, so disposal without data skips it.
            if (mAnimations != null) mAnimations.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IMainGoalDisplayViewModel mainGoalDisplayViewModel, IUIContext uiContext)
        {
            // The update dispatcher comes from the UI context rather than being passed directly.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(@"Sound/UI/Show_Window_Head_0000", @"Sound/UI/Hide_Window_Head_0000", IntroTween, 0f, OutroTween, .35f, this);
            // The callback receives each non-null achievement together with a BindingRepository,
            // and registers the title binding there.
            mBindings.BindHierarchicalNotNull<IAchievementViewModel>(mainGoalDisplayViewModel.ActiveAchievementViewModelObservable, OnActiveAchievmenetChanged);
            // The chain runs on the not-null predicate: it waits 1.6, plays the hide sound and
            // runs the outro tween, then waits 1 more before the show sound and the intro tween.
            // The two waits add up to 2.6 between the trigger and the show sound, not counting the
            // outro.
            mAnimations.TriggerOn(mainGoalDisplayViewModel.ActiveAchievementViewModelObservable,Is<IAchievementViewModel>.NotNullPredicate).Wait(1.6f).Do(() => SoundManager.PlaySound(@"Sound/UI/Hide_Window_Head_0000", AudioChannel.ChannelType.UserInterface)).Tween(OutroTween).Wait(1f).Do(() => SoundManager.PlaySound(@"Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface)).Tween(IntroTween);

            // Initialization comes after the hierarchical binding and the trigger are both
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Uses the bindings parameter given by BindHierarchicalNotNull, not mBindings.
        /// </summary>
        private void OnActiveAchievmenetChanged(IAchievementViewModel achievementViewModel, BindingRepository bindings)
        {
            // Binds the achievement's localized title into the Title label once, through the
            // Element.Text adapter.
            bindings.BindLocalizedTextOnce(achievementViewModel.PresentationData.Title,Element.Text(Title));
        }
    }
}
