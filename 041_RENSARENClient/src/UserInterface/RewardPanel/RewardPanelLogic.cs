/*
 * Wraps the reward panel prefab, found under a fixed resource path in the given asset bundle, and
 * exposes its left group, icon, title group, reward label and two tweens as logic elements. It
 * plays them as the show and hide animations of a level-up reward. The constructor builds the
 * element tree. After that, SetupLevelUpAnimationShow must run first, because it creates the
 * animation repository that SetupLevelUpAnimationHide and SetupLevelUpAnimationGeneral
 * dereference. SetData binds the soft currency reward into the reward label through a localized
 * text, and SetupLevelUpAnimationGeneral initializes both the bindings and the animations.
 */
using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface.RewardPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.RewardPanel
{
    public class RewardPanelLogic : AParsedUserInterfaceBase, IRewardPanel
    {
        /// <summary>
        /// Stays null until SetupLevelUpAnimationShow runs, which is why Dispose checks it first.
        /// </summary>
        private Animations.AnimationRepository mAnimations;

        public ILogicPanel RewardPanel { get; private set; }

        public ILogicGameObject LeftGroup { get; private set; }

        public ILogicTweener RewardPanelLeftGroupIntroTween { get; private set; }

        public ILogicSimpleTexture IconLeft { get; private set; }

        public ILogicGameObject LeftTitleGroup { get; private set; }

        public ILogicGameObject RewardLeftGroup { get; private set; }

        public ILogicLabel RewardLeft { get; private set; }

        public ILogicTweener RewardPanelLeftGroupHideTween { get; private set; }

        public RewardPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/RewardPanel", source)
        {
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Every element is created with the RewardPanel as its parent, even where its path is
        /// nested deeper, such as the icon under LeftGroup. The hierarchy is carried only by the
        /// path strings. Each child is added both to LogicElementList and to the panel's Children.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The root panel has a null parent and is not put in LogicElementList. It becomes the
            // base class's Panel instead.
            this.RewardPanel = new LogicPanel(null, "/RewardPanel/RewardPanel");
            Panel = RewardPanel;

            LeftGroup = new LogicGameObject(this.RewardPanel, "/RewardPanel/LeftGroup");
            LogicElementList.Add(LeftGroup);
            this.RewardPanel.Children.Add(LeftGroup);

            RewardPanelLeftGroupIntroTween = new LogicTweener(this.RewardPanel, "/RewardPanel/RewardPanelLeftGroupIntroTween");
            LogicElementList.Add(RewardPanelLeftGroupIntroTween);
            this.RewardPanel.Children.Add(RewardPanelLeftGroupIntroTween);

            IconLeft = new LogicSimpleTexture(this.RewardPanel, "/RewardPanel/LeftGroup/IconLeft");
            LogicElementList.Add(IconLeft);
            this.RewardPanel.Children.Add(IconLeft);

            LeftTitleGroup = new LogicGameObject(this.RewardPanel, "/RewardPanel/LeftGroup/LeftTitleGroup");
            LogicElementList.Add(LeftTitleGroup);
            this.RewardPanel.Children.Add(LeftTitleGroup);

            RewardLeftGroup = new LogicGameObject(this.RewardPanel, "/RewardPanel/LeftGroup/RewardLeftGroup");
            LogicElementList.Add(RewardLeftGroup);
            this.RewardPanel.Children.Add(RewardLeftGroup);

            RewardLeft = new LogicLabel(this.RewardPanel, "/RewardPanel/LeftGroup/RewardLeftGroup/RewardLeft");
            LogicElementList.Add(RewardLeft);
            this.RewardPanel.Children.Add(RewardLeft);

            RewardPanelLeftGroupHideTween = new LogicTweener(this.RewardPanel, "/RewardPanel/RewardPanelLeftGroupHideTween");
            LogicElementList.Add(RewardPanelLeftGroupHideTween);
            this.RewardPanel.Children.Add(RewardPanelLeftGroupHideTween);

        }
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The animation repository may never have been created if the show setup was not called.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
            // Intentionally empty
        }

        /// <summary>
        /// Creates a fresh animation repository. On show it plays the intro tween and then calls
        /// ShowFinished.
        /// </summary>
        public void SetupLevelUpAnimationShow( RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher )
        {
            this.mAnimations = new UserInterface.Animations.AnimationRepository(updateDispatcher);
            this.mAnimations.OnShow(this).Tween(this.RewardPanelLeftGroupIntroTween).Do(this.ShowFinished);
        }

        /// <summary>
        /// Needs SetupLevelUpAnimationShow to have run first, otherwise mAnimations is null here.
        /// </summary>
        public void SetupLevelUpAnimationHide()
        {
            this.mAnimations.OnHide(this).Tween(this.RewardPanelLeftGroupHideTween).Do(this.HideFinished);
        }

        /// <summary>
        /// Initializes the bindings and animations registered earlier, so call it after the show,
        /// hide and SetData setups.
        /// </summary>
        public void SetupLevelUpAnimationGeneral()
        {
            this.mBindings.Initialize();
            this.mAnimations.Initialize();
        }

        /// <summary>
        /// The reward value p is formatted through the localization key RewardWindow_SCGained, and
        /// the result is bound into the RewardLeft label text with BindOnce.
        /// </summary>
        public void SetData( Interfaces.ViewModels.MetaUI.ILevelUpSceneViewModel viewModel )
        {
            this.mBindings.BindOnce(viewModel.SoftCurrencyReward, this.RewardLeft.Text(), p => LocalizationManager.Instance.TranslateText("RewardWindow_SCGained", p));
        }

    }
}
