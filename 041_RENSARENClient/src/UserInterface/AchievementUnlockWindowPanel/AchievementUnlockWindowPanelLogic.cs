/*
 * Wraps the achievement-unlock popup, loaded from a fixed path in the given asset bundle, as logic
 * elements the rest of the client can drive. The constructor creates the root panel and its icon,
 * text and two tweeners. SetData then fills the icon and translated description from the view
 * model and hands both tweeners to an animation repository. Bindings are initialized before
 * animations. Dispose releases animations only if SetData has run, then bindings, then the base.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.AchievementUnlockWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.AchievementUnlockWindowPanel
{
    public class AchievementUnlockWindowPanelLogic : AParsedUserInterfaceBase, IAchievementUnlockWindowPanel
    {
        /// <summary>
        /// Created only in SetData, so it stays null until then; Dispose checks for that.
        /// </summary>
        private AnimationRepository mAnimations;
        /// <summary>
        /// Exists for the object's whole life, so Dispose can release it even if SetData never ran.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public ILogicPanel AchievementUnlockWindowPanel { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicLabel Text { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public AchievementUnlockWindowPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/AchievementUnlockWindowPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list must exist before the adds below. Each child is registered both here and
            // under the root panel's Children.
            LogicElementList = new List<ILogicElement>();

            // The root has no parent and also becomes the base class's Panel.
            AchievementUnlockWindowPanel = new LogicPanel(null, "/AchievementUnlockWindowPanel/AchievementUnlockWindowPanel");
            Panel = AchievementUnlockWindowPanel;

            Icon = new LogicSimpleTexture(AchievementUnlockWindowPanel, "/AchievementUnlockWindowPanel/ContentGroup/Icon");
            LogicElementList.Add(Icon);
            AchievementUnlockWindowPanel.Children.Add(Icon);

            Text = new LogicLabel(AchievementUnlockWindowPanel, "/AchievementUnlockWindowPanel/ContentGroup/Text");
            LogicElementList.Add(Text);
            AchievementUnlockWindowPanel.Children.Add(Text);

            IntroTween = new LogicTweener(AchievementUnlockWindowPanel, "/AchievementUnlockWindowPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            AchievementUnlockWindowPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(AchievementUnlockWindowPanel, "/AchievementUnlockWindowPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            AchievementUnlockWindowPanel.Children.Add(OutroTween);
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

        /// <summary>
        /// uiContext is dereferenced right away, so it must not be null.
        /// </summary>
        public void SetData(IAchievementPopupViewModel achievementPopupViewModel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The description is passed through the LocalizationManager before it reaches the
            // label.
            mBindings.BindOnce(achievementPopupViewModel.UnlockDescription, Element.Text(Text),
                t => LocalizationManager.Instance.TranslateText(t));
            mBindings.BindOnce(achievementPopupViewModel.UnlockIcon, Image.Texture(Icon));

            // The intro tweener gets 0.25 and the outro tweener gets 0.
            mAnimations.BindBasicShowHideAnimation(IntroTween, 0.25f, OutroTween, 0f, this);

            // Runs only after every BindOnce call above, then the animations start listening.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
