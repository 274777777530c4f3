/*
 * Wraps the achievement window panel, whose bundle may be omitted, as logic elements: a root panel
 * with an icon, a name label and intro and outro tweeners. SetData fills the icon from a texture
 * path and the name from the translated title. It then binds show and hide animations whose sounds
 * and timing depend on showUnlock. Both branches use the same hide sound and the same intro and
 * outro tweeners. Initialization and disposal follow the same order as the unlock popup: bindings
 * first, then animations, and on Dispose animations only if SetData created them.
 */
using System.Collections.Generic;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.AchievementWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.AchievementWindowPanel
{
    public class AchievementWindowPanelLogic : AParsedUserInterfaceBase, IAchievementWindowPanel
    {
        /// <summary>
        /// Null until SetData runs, hence the check in Dispose.
        /// </summary>
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings = new BindingRepository();
        
        public ILogicPanel AchievementWindowPanel { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicLabel Name { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        /// <summary>
        /// Source defaults to null, so the panel can be built with no bundle argument.
        /// </summary>
        public AchievementWindowPanelLogic(AssetBundle source = null)
            : base("UserInterface/MetaUI/Panels/AchievementWindowPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Created before any element is added; each element goes into this list and into the
            // root panel's Children.
            LogicElementList = new List<ILogicElement>();

            AchievementWindowPanel = new LogicPanel(null, "/AchievementWindowPanel/AchievementWindowPanel");
            Panel = AchievementWindowPanel;

            Icon = new LogicSimpleTexture(AchievementWindowPanel, "/AchievementWindowPanel/ContentGroup/AchievementGroup/Icon");
            LogicElementList.Add(Icon);
            AchievementWindowPanel.Children.Add(Icon);

            Name = new LogicLabel(AchievementWindowPanel, "/AchievementWindowPanel/ContentGroup/AchievementGroup/Name");
            LogicElementList.Add(Name);
            AchievementWindowPanel.Children.Add(Name);

            IntroTween = new LogicTweener(AchievementWindowPanel, "/AchievementWindowPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            AchievementWindowPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(AchievementWindowPanel, "/AchievementWindowPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            AchievementWindowPanel.Children.Add(OutroTween);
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
        /// With showUnlock false, the animation uses the plain achievement-gained sound and 0 for
        /// both tweeners.
        /// </summary>
        public void SetData(IAchievementPopupViewModel achievementPopupViewModel, bool showUnlock, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The icon is bound from IconTexturePath, whereas the unlock popup uses UnlockIcon.
            mBindings.BindOnce(achievementPopupViewModel.IconTexturePath, Image.Texture(Icon));
            // The title is translated through the LocalizationManager before it is shown.
            mBindings.BindOnce(achievementPopupViewModel.Title, Element.Text(Name), 
                v => LocalizationManager.Instance.TranslateText(v));

            // The unlock variant ducks the music with the listed values while its sound
            // plays, and passes 0.25 for the outro instead of the intro.
            if (showUnlock)
                mAnimations.BindBasicShowHideAnimation("Sound/UI/Item_unlocked_0001", 
                    new AudioMixer(AudioChannel.ChannelType.UserInterface,
                        new AudioChannelDucker(AudioChannel.ChannelType.Music, 0.2f, 0.2f, 0.1f)),
                    "Sound/UI/Hide_Items_0000", new AudioMixer(AudioChannel.ChannelType.UserInterface),
                    IntroTween, 0f, OutroTween, 0.25f, this);
            else
                mAnimations.BindBasicShowHideAnimation("Sound/UI/Achievement_Gained_0001", 
                    new AudioMixer(AudioChannel.ChannelType.UserInterface),
                    "Sound/UI/Hide_Items_0000", new AudioMixer(AudioChannel.ChannelType.UserInterface), 
                    IntroTween, 0f, OutroTween, 0f, this);

            // Bindings are initialized before the animations, after both were fully configured
            // above.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
