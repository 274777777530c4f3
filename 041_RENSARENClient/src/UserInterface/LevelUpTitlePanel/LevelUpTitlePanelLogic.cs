/*
 * Wraps a level-up title panel loaded from an asset bundle and drives its show, hide and title
 * animations. The constructor builds the root panel and four tweeners under it, exposing the panel
 * to the base class as Panel. SetupLevelUpAnimationShow must run first because it creates the
 * animation repository that SetupLevelUpAnimationHide and SetupLevelUpAnimationGeneral use.
 * SetupLevelUpAnimationGeneral then initializes bindings and animations, and Dispose releases
 * animations, then bindings, then the base.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpTitlePanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.LevelUpTitlePanel
{
    public class LevelUpTitlePanelLogic : AParsedUserInterfaceBase, ILevelUpTitlePanel
    {

        #region Private Fields

        /// <summary>
        /// Created with the instance, so it is never null here, unlike mAnimations.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetupLevelUpAnimationShow runs, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private AnimationRepository mAnimations;

        #endregion

        #region Properties

        public ILogicPanel LevelUpTitlePanel { get; private set; }
        public ILogicTweener LevelUpTitlePanelTitleIntroTween { get; private set; }
        public ILogicTweener LevelUpTitleIntroTween { get; private set; }
        public ILogicTweener LevelUpTitleOutroTween { get; private set; }
        public ILogicTweener LevelUpTitlePanelTitleHideTween { get; private set; }

        #endregion

        #region Constructor
        public LevelUpTitlePanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LevelUpTitlePanel", source)
        {
            // Runs in the constructor so every element property is set before any setup method
            // reads it.
            CreateLogicInstances();
        }
        #endregion

        #region Private Methods

        private void CreateLogicInstances()
        {
            // Only the four tweeners are added to this list; the root panel is kept as Panel
            // instead.
            LogicElementList = new List<ILogicElement>();



            /////////////////////////////////////////////////////////
            /// Logic Elements:
            ///     /LevelUpTitlePanel
            ///     /LevelUpTitlePanel/LevelUpTitlePanel:LevelUpTitlePanel
            ///     /LevelUpTitlePanel/LevelUpTitlePanelTitleIntroTween:LevelUpTitlePanelTitleIntroTween
            ///     /LevelUpTitlePanel/Title/LevelUpTitleIntroTween:LevelUpTitleIntroTween
            ///     /LevelUpTitlePanel/Title/LevelUpTitleOutroTween:LevelUpTitleOutroTween
            ///     /LevelUpTitlePanel/LevelUpTitlePanelTitleHideTween:LevelUpTitlePanelTitleHideTween

            /////////////////////////////////////////////////////////////////////////
            /// Individual Logic Elements: 
            #region /LevelUpTitlePanel/LevelUpTitlePanel
            LevelUpTitlePanel = new LogicPanel(null, "/LevelUpTitlePanel/LevelUpTitlePanel");

            // The root panel has a null parent, and this assignment is how the base class reaches
            // it.
            Panel = LevelUpTitlePanel;
            #endregion

            #region /LevelUpTitlePanel/LevelUpTitlePanelTitleIntroTween
            // Each tweener is created with the panel as parent and is also added both to
            // LogicElementList and to the panel's Children, so either route reaches it; the two
            // Title tweeners below follow the same pattern although their paths sit under Title.
            LevelUpTitlePanelTitleIntroTween = new LogicTweener(LevelUpTitlePanel, "/LevelUpTitlePanel/LevelUpTitlePanelTitleIntroTween");

            LogicElementList.Add(LevelUpTitlePanelTitleIntroTween);
            LevelUpTitlePanel.Children.Add(LevelUpTitlePanelTitleIntroTween);
            #endregion

            #region /LevelUpTitlePanel/Title/LevelUpTitleIntroTween
            LevelUpTitleIntroTween = new LogicTweener(LevelUpTitlePanel, "/LevelUpTitlePanel/Title/LevelUpTitleIntroTween");

            LogicElementList.Add(LevelUpTitleIntroTween);
            LevelUpTitlePanel.Children.Add(LevelUpTitleIntroTween);
            #endregion

            #region /LevelUpTitlePanel/Title/LevelUpTitleOutroTween
            LevelUpTitleOutroTween = new LogicTweener(LevelUpTitlePanel, "/LevelUpTitlePanel/Title/LevelUpTitleOutroTween");

            LogicElementList.Add(LevelUpTitleOutroTween);
            LevelUpTitlePanel.Children.Add(LevelUpTitleOutroTween);
            #endregion

            #region /LevelUpTitlePanel/LevelUpTitlePanelTitleHideTween
            LevelUpTitlePanelTitleHideTween = new LogicTweener(LevelUpTitlePanel, "/LevelUpTitlePanel/LevelUpTitlePanelTitleHideTween");

            LogicElementList.Add(LevelUpTitlePanelTitleHideTween);
            LevelUpTitlePanel.Children.Add(LevelUpTitlePanelTitleHideTween);
            #endregion

            /////////////////////////////////////////////////////////
            /// Hirarchy:
            ///  /LevelUpTitlePanel (LevelUpTitlePanel)
            ///     /LevelUpTitlePanel (LevelUpTitlePanel)
            ///         /LevelUpTitlePanelTitleIntroTween (LevelUpTitlePanelTitleIntroTween)
            ///     /Title (LevelUpTitlePanel)
            ///         /LevelUpTitleIntroTween (LevelUpTitleIntroTween)
            ///         /LevelUpTitleOutroTween (LevelUpTitleOutroTween)
            ///     /LevelUpTitlePanelTitleHideTween (LevelUpTitlePanelTitleHideTween)
            ///
        }
        #endregion

        /// <summary>
        /// Animations are released before bindings and the base class, and the null check covers a
        /// panel whose show setup never ran.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        #region ILevelUpTitlePanel Implementation
        public void SetupLevelUpAnimationShow(IUpdateDispatcher updateDispatcher, IObservableVariable<bool> showRewardTitleObservable, IObservableVariable<bool> hideRewardTitleObservable)
        {
            mAnimations = new AnimationRepository(updateDispatcher);

            // On show, the chain waits 0.5 seconds, starts the intro tween and the show sound
            // together, and calls ShowFinished after both parallel branches.
            mAnimations.OnShow(this).Wait(0.5f).Parallel(
                c => c.Tween(LevelUpTitlePanelTitleIntroTween),
                c => c.Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface)))
                .Do(ShowFinished);

            // The predicate accepts every value, so the tween is not filtered by which bool the
            // observable carries.
            mAnimations.TriggerOn(showRewardTitleObservable, _ => true).Tween(LevelUpTitleIntroTween);
            // Uses the same unfiltered trigger as the intro, but plays the outro tween from the
            // hide observable.
            mAnimations.TriggerOn(hideRewardTitleObservable, _ => true).Tween(LevelUpTitleOutroTween);
        }

        public void SetupLevelUpAnimationHide()
        {
            // On hide, the chain waits 1.25 seconds before the hide tween and sound run together,
            // then calls HideFinished.
            mAnimations.OnHide(this).Wait(1.25f).Parallel(
                c => c.Tween(LevelUpTitlePanelTitleHideTween),
                c => c.Do(() => SoundManager.PlaySound("Sound/UI/Hide_Window_Head_0000", AudioChannel.ChannelType.UserInterface)))
                .Do(HideFinished);
        }

        public void SetupLevelUpAnimationGeneral()
        {
            // Bindings are initialized before the animations, and both repositories must exist by
            // this point.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
        #endregion

        /// <summary>
        /// Left empty because every logic element is already built in the constructor.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
