/*
 * Drives a level-up screen: it wraps the prefab's widgets in logic elements, then plays scripted
 * animation chains over them. The constructor builds every wrapper, and SetupLevelUpAnimationShow
 * fills the labels, avatar and experience bar from the view model. It also creates the animation
 * repository and registers the show chain plus a second chain fired by an observable.
 * SetupLevelUpAnimationHide and SetupLevelUpAnimationGeneral reuse that repository, so the show
 * setup must come first. The general setup calls Initialize on both the binding and the animation
 * repository, and Dispose releases them.
 */
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LevelUpPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using IAnimationChain = RENSAREN.Client.UserInterface.Animations.IAnimationChain;
using Math = System.Math;

namespace RENSAREN.Client.UserInterface.LevelUpPanel
{
    /// <summary>
    /// Panel logic loaded by the base class from the given resource path inside an asset bundle; it
    /// exposes each animated widget as a typed logic property.
    /// </summary>
    public class LevelUpPanelLogic : AParsedUserInterfaceBase, ILevelUpPanel
    {
        /// <summary>
        /// Holds every animation chain of this panel; it stays null until SetupLevelUpAnimationShow
        /// runs, which is why Dispose checks it.
        /// </summary>
        private AnimationRepository mAnimations;

        /// <summary>
        /// Root panel of the screen; every other element below is created with it as parent and
        /// added to its Children.
        /// </summary>
        public ILogicPanel LevelUpPanel { get; private set; }

        public ILogicTweener LevelUpPanelDoorLeftCloseTween { get; private set; }

        public ILogicTweener LevelUpPanelDoorLeftHideTween { get; private set; }

        public ILogicSimpleTexture DoorLeft { get; private set; }

        public ILogicTweener LevelUpPanelDoorLeftShowTween { get; private set; }

        public ILogicTweener LevelUpPanelPlayerProfileGroupHideTween { get; private set; }

        public ILogicGameObject PlayerProfileGroup { get; private set; }

        public ILogicTweener LevelUpPanelPlayerProfileGroupShowTween { get; private set; }

        public ILogicSimpleTexture Avatar { get; private set; }

        public ILogicSprite PlayerLevelBackground { get; private set; }

        public ILogicLabel PlayerLevel { get; private set; }

        public ILogicLabel PlayerName { get; private set; }

        public ILogicProgressbar PlayerExperience { get; private set; }

        public ILogicSimpleTexture DoorRight { get; private set; }

        public ILogicTweener LevelUpPanelDoorRightShowTween { get; private set; }

        public ILogicSimpleTexture DoorRightLightOn { get; private set; }

        public ILogicTweener LevelUpPanelLightOnTween { get; private set; }

        public ILogicGameObject UpcomingStuffGroup { get; private set; }

        public ILogicSimpleTexture UpcomingIcon { get; private set; }

        public ILogicLabel UpcomingText { get; private set; }

        public ILogicLabel NewPlayerLevel { get; private set; }

        public ILogicTweener LevelUpPanelChangePlayerLevelTween { get; private set; }

        public ILogicTweener LevelUpPanelDoorRightHideTween { get; private set; }

        public ILogicTweener LevelUpPanelDoorRightOpenTween { get; private set; }

        public ILogicTweener LevelUpPanelDoorLeftOpenTween { get; private set; }

        public ILogicTweener LevelUpPanelDoorRightCloseTween { get; private set; }

        public ILogicButton Button { get; private set; }

        /// <summary>
        /// Collects the data bindings made in SetupLevelUpAnimationShow and SetData; it is
        /// initialized in SetupLevelUpAnimationGeneral and released in Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Passes the prefab path and the asset bundle to the base, then builds all logic wrappers,
        /// so every property is non-null before any setup method is called.
        /// </summary>
        public LevelUpPanelLogic(AssetBundle source) :
            base("UserInterface/MetaUI/Panels/LevelUpPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list is replaced rather than appended to; this private method is only called
            // from the constructor.
            LogicElementList = new List<ILogicElement>();
           
            // The root has no parent, and it is also assigned to the base Panel property so the
            // base class works on this same panel.
            LevelUpPanel = new LogicPanel(null, "/LevelUpPanel/LevelUpPanel");
            Panel = LevelUpPanel;

            // Each element follows one pattern: it is created with the root as parent and a
            // hierarchy path under the prefab, then added to both LogicElementList and the root's
            // Children. A new element needs both registrations.
            LevelUpPanelDoorLeftCloseTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorLeftCloseTween");
            LogicElementList.Add(LevelUpPanelDoorLeftCloseTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorLeftCloseTween);
        
            LevelUpPanelDoorLeftHideTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorLeftHideTween");
            LogicElementList.Add(LevelUpPanelDoorLeftHideTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorLeftHideTween);
        
            DoorLeft = new LogicSimpleTexture(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft");
            LogicElementList.Add(DoorLeft);
            LevelUpPanel.Children.Add(DoorLeft);
        
            LevelUpPanelDoorLeftShowTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorLeftShowTween");
            LogicElementList.Add(LevelUpPanelDoorLeftShowTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorLeftShowTween);
        
            // The path nests under DoorLeft, but the logical parent is still the root, so the
            // Children list stays flat whatever the scene hierarchy.
            LevelUpPanelPlayerProfileGroupHideTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/LevelUpPanelPlayerProfileGroupHideTween");
            LogicElementList.Add(LevelUpPanelPlayerProfileGroupHideTween);
            LevelUpPanel.Children.Add(LevelUpPanelPlayerProfileGroupHideTween);
        
            PlayerProfileGroup = new LogicGameObject(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup");
            LogicElementList.Add(PlayerProfileGroup);
            LevelUpPanel.Children.Add(PlayerProfileGroup);
        
            LevelUpPanelPlayerProfileGroupShowTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/LevelUpPanelPlayerProfileGroupShowTween");
            LogicElementList.Add(LevelUpPanelPlayerProfileGroupShowTween);
            LevelUpPanel.Children.Add(LevelUpPanelPlayerProfileGroupShowTween);
        
            Avatar = new LogicSimpleTexture(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup/Avatar/Avatar");
            LogicElementList.Add(Avatar);
            LevelUpPanel.Children.Add(Avatar);
        
            PlayerLevelBackground = new LogicSprite(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup/PlayerLevel/PlayerLevelBackground");
            LogicElementList.Add(PlayerLevelBackground);
            LevelUpPanel.Children.Add(PlayerLevelBackground);
        
            PlayerLevel = new LogicLabel(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup/PlayerLevel/PlayerLevel");
            LogicElementList.Add(PlayerLevel);
            LevelUpPanel.Children.Add(PlayerLevel);
        
            PlayerName = new LogicLabel(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup/PlayerName/PlayerName");
            LogicElementList.Add(PlayerName);
            LevelUpPanel.Children.Add(PlayerName);
        
            PlayerExperience = new LogicProgressbar(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorLeft/PlayerProfileGroup/PlayerName/PlayerExperience");
            LogicElementList.Add(PlayerExperience);
            LevelUpPanel.Children.Add(PlayerExperience);
        
            DoorRight = new LogicSimpleTexture(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight");
            LogicElementList.Add(DoorRight);
            LevelUpPanel.Children.Add(DoorRight);
        
            LevelUpPanelDoorRightShowTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorRightShowTween");
            LogicElementList.Add(LevelUpPanelDoorRightShowTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorRightShowTween);
        
            DoorRightLightOn = new LogicSimpleTexture(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/DoorRightLightOn");
            LogicElementList.Add(DoorRightLightOn);
            LevelUpPanel.Children.Add(DoorRightLightOn);
        
            LevelUpPanelLightOnTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/LevelUpPanelLightOnTween");
            LogicElementList.Add(LevelUpPanelLightOnTween);
            LevelUpPanel.Children.Add(LevelUpPanelLightOnTween);
        
            UpcomingStuffGroup = new LogicGameObject(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/UpcomingStuffGroup");
            LogicElementList.Add(UpcomingStuffGroup);
            LevelUpPanel.Children.Add(UpcomingStuffGroup);
        
            UpcomingIcon = new LogicSimpleTexture(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/UpcomingStuffGroup/UpcomingIconGroup/UpcomingIcon");
            LogicElementList.Add(UpcomingIcon);
            LevelUpPanel.Children.Add(UpcomingIcon);
        
            UpcomingText = new LogicLabel(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/UpcomingStuffGroup/UpcomingTextGroup/UpcomingText");
            LogicElementList.Add(UpcomingText);
            LevelUpPanel.Children.Add(UpcomingText);
        
            NewPlayerLevel = new LogicLabel(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/NewPlayerLevel");
            LogicElementList.Add(NewPlayerLevel);
            LevelUpPanel.Children.Add(NewPlayerLevel);
        
            LevelUpPanelChangePlayerLevelTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/DoorRight/LevelUpPanelChangePlayerLevelTween");
            LogicElementList.Add(LevelUpPanelChangePlayerLevelTween);
            LevelUpPanel.Children.Add(LevelUpPanelChangePlayerLevelTween);
        
            LevelUpPanelDoorRightHideTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorRightHideTween");
            LogicElementList.Add(LevelUpPanelDoorRightHideTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorRightHideTween);
        
            LevelUpPanelDoorRightOpenTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorRightOpenTween");
            LogicElementList.Add(LevelUpPanelDoorRightOpenTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorRightOpenTween);
        
            LevelUpPanelDoorLeftOpenTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorLeftOpenTween");
            LogicElementList.Add(LevelUpPanelDoorLeftOpenTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorLeftOpenTween);
        
            LevelUpPanelDoorRightCloseTween = new LogicTweener(
                LevelUpPanel, "/LevelUpPanel/Doors/LevelUpPanelDoorRightCloseTween");
            LogicElementList.Add(LevelUpPanelDoorRightCloseTween);
            LevelUpPanel.Children.Add(LevelUpPanelDoorRightCloseTween);
        
            // The continue button is created last; its enabled state is switched by the animation
            // chains to block input while the doors move.
            Button = new LogicButton(
                LevelUpPanel, "/LevelUpPanel/Button");
            LogicElementList.Add(Button);
            LevelUpPanel.Children.Add(Button);
        }

        /// <summary>
        /// Releases the animation chains first (only if the show setup created them), then the
        /// bindings, then the base panel.
        /// </summary>
        public override void Dispose()
        {
            if(mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Intentionally empty: all wrappers are already built in the constructor.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Fills the screen with the view model's old state and registers two chains on a fresh
        /// repository: one played when the panel shows, and one fired by the observable. Setting
        /// showRewardTitle is this class's only output to the caller during the show.
        /// </summary>
        public void SetupLevelUpAnimationShow(
            IUpdateDispatcher updateDispatcher,
            ILevelUpSceneViewModel viewModel,
            IObservableValue<bool> observable,
            IObservableVariable<bool> showRewardTitle)
        {
            // Created with the dispatcher that advances the chains; the hide and general setup
            // methods dereference this field, so they must run after this method.
            mAnimations = new AnimationRepository(updateDispatcher);

            // The name is copied once, not bound, so later changes to DisplayName do not reach the
            // label.
            PlayerName.Text = viewModel.PlayerViewModel.DisplayName.Value;

            // Unlike the name, the avatar texture is bound through mBindings and follows the
            // master image path until the bindings are disposed.
            mBindings.Bind(viewModel.MasterImageViewModel.MasterImagePath, Image.Texture(Avatar));

            // Hidden at start; the observable-triggered chain decides later whether to show it.
            UpcomingStuffGroup.Visible = false;

            int oldLevel = viewModel.OldLevel;
            int newLevel = viewModel.NewLevel;

            // Both level labels start from the old level, formatted with the invariant culture so
            // that, for example, 12 always becomes "12" whatever the device locale.
            PlayerLevel.Text = LocalizationManager.Instance.TranslateText(
                "LevelUpScreen_CurrentPlayerLevel",
                oldLevel.ToString(CultureInfo.InvariantCulture));

            NewPlayerLevel.Text = LocalizationManager.Instance.TranslateText(
                "LevelUpScreen_CurrentPlayerLevel",
                oldLevel.ToString(CultureInfo.InvariantCulture));

            // The bar starts where the old experience left off, matching the start value of the
            // first Linear step below.
            PlayerExperience.Value = viewModel.OldExperienceRelative;

            // Disabled so the player cannot continue before the show chain re-enables the button
            // at its end.
            Button.IsEnabled = false;

            Button.Text = LocalizationManager.Instance.TranslateText("LevelUpScreen_ContinueMessage");

            // Each value equals the distance the bar travels in its Linear step. For example, with
            // old 0.25 and new 0.4 the first fill covers 0.75 and the second 0.4.
            float oldRelativeSpeed = 1.0f - (1.0f * viewModel.OldExperienceRelative);
            float newRelativeSpeed = (1.0f * viewModel.NewExperienceRelative);
            
            // Clamped into [0.0001, 1]: with old experience 1.0 the first value would be 0 and
            // becomes 0.0001, and out-of-range relative values cannot push it above 1.
            oldRelativeSpeed = Math.Min(Math.Max(oldRelativeSpeed, 0.0001f), 1.0f);
            newRelativeSpeed = Math.Min(Math.Max(newRelativeSpeed, 0.0001f), 1.0f);

            // Show chain, in order: a 1.5 s wait, both doors tween in with the gate sound, a 1 s
            // wait, then the profile group slides in. The level label tween follows, then the bar
            // fills from the old value to 1. Next the light tween plays with the level-up sound
            // while music is ducked, and the new level label appears. The bar then refills from 0
            // to the new value. After 1 s, the reward title is flagged, the doors open, and the
            // button is enabled before ShowFinished. The branches of each Parallel form one step.
            mAnimations
                .OnShow(this)
                .Wait(1.5f)
                .Parallel(
                    c => c.Tween(LevelUpPanelDoorLeftShowTween),
                    c => c.Tween(LevelUpPanelDoorRightShowTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Close_Gates_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Wait(1.0f)
                .Parallel(
                    c => c.Tween(LevelUpPanelPlayerProfileGroupShowTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Move_Player_Panel_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Do(() =>
                {
                    // Rewrites the current level label with the old level once the profile group
                    // has slid in.
                    PlayerLevel.Text = LocalizationManager.Instance.TranslateText(
                        "LevelUpScreen_CurrentPlayerLevel",
                        oldLevel.ToString(CultureInfo.InvariantCulture));
                })
                .Parallel(
                    c => c.Tween(LevelUpPanelChangePlayerLevelTween),
                    c => c.Do(() => NewPlayerLevel.Text = LocalizationManager.Instance.TranslateText(
                        "LevelUpScreen_CurrentPlayerLevel",
                        oldLevel.ToString(CultureInfo.InvariantCulture)))
                )
                .Parallel(
                    c => c.Linear(
                        ProgressBar.Value(PlayerExperience),
                        viewModel.OldExperienceRelative, 1.0f,
                        oldRelativeSpeed
                    ),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/XP_Bar_Filling_Up_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Parallel(
                    c => c.Tween(LevelUpPanelLightOnTween),
                    c => c.Do(() => SoundManager.PlaySound(
                        "Sound/UI/Level_Up_0001",
                        new AudioMixer(AudioChannel.ChannelType.UserInterface, new AudioChannelDucker(
                            AudioChannel.ChannelType.Music, 0.2f, 0.2f, 0.1f))))
                )
                .Parallel(
                    c => c.Tween(LevelUpPanelChangePlayerLevelTween),
                    c => c.Do(() => NewPlayerLevel.Text = LocalizationManager.Instance.TranslateText(
                        "LevelUpScreen_CurrentPlayerLevel",
                        newLevel.ToString(CultureInfo.InvariantCulture)))
                )
                .Linear(
                    ProgressBar.Value(PlayerExperience),
                    0.0f, viewModel.NewExperienceRelative,
                    newRelativeSpeed
                )
                .Wait(1.0f)
                .Parallel(
                    c => c.Do(() => showRewardTitle.Value = true),
                    c => c.Tween(LevelUpPanelDoorLeftOpenTween),
                    c => c.Tween(LevelUpPanelDoorRightOpenTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Open_Gates_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Do(() => Button.IsEnabled = true)
                .Do(ShowFinished);

            // Second chain, fired whenever the observable emits, since the predicate accepts every
            // value. It locks the button, reveals the upcoming reward if any, applies the
            // soft-currency reward, closes both doors with the gate sound, then unlocks the
            // button.
            mAnimations
                .TriggerOn(observable, _ => true)
                .Do(() => Button.IsEnabled = false)
                .Do(() =>
                {
                    // The group is enabled and shown only when the upcoming text is non-empty; a
                    // null or empty text keeps it hidden and disabled.
                    UpcomingStuffGroup.IsEnabled = !string.IsNullOrEmpty(viewModel.UpcomingTextText);
                    UpcomingStuffGroup.Visible = !string.IsNullOrEmpty(viewModel.UpcomingTextText);
                })
                .Do(viewModel.ApplySoftCurrencyReward)
                .Parallel(
                    c => c.Tween(LevelUpPanelDoorLeftCloseTween),
                    c => c.Tween(LevelUpPanelDoorRightCloseTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Close_Gates_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Do(() => Button.IsEnabled = true);
        }

        /// <summary>
        /// Hide chain, played when the panel hides: the profile group tweens out first, then both
        /// doors hide together with the gate-open sound, and HideFinished is called last. It needs
        /// mAnimations from SetupLevelUpAnimationShow.
        /// </summary>
        public void SetupLevelUpAnimationHide()
        {
            mAnimations
                .OnHide(this)
                .Tween(LevelUpPanelPlayerProfileGroupHideTween)
                .Parallel(
                    c => c.Tween(LevelUpPanelDoorLeftHideTween),
                    c => c.Tween(LevelUpPanelDoorRightHideTween),
                    c => c.Do(() => SoundManager.PlaySound("Sound/UI/Open_Gates_0000", AudioChannel.ChannelType.UserInterface))
                )
                .Do(HideFinished);
        }

        /// <summary>
        /// Calls Initialize on both repositories after the show, hide and data setup have
        /// registered their chains and bindings; mAnimations must already exist here.
        /// </summary>
        public void SetupLevelUpAnimationGeneral()
        {
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Binds the upcoming reward icon and text once each; these are the values the
        /// observable-triggered chain reveals.
        /// </summary>
        public void SetData(ILevelUpSceneViewModel viewModel)
        {
            mBindings.BindOnce(
                viewModel.UpcomingIconTexture,
                Image.Texture(UpcomingIcon));

            // The text is translated twice: the view model's value is first used as a localization
            // key, and its translation is then inserted as the argument of the reward text
            // template.
            mBindings.BindOnce(
                viewModel.UpcomingTextText,
                Element.Text(UpcomingText),
                v => LocalizationManager.Instance.TranslateText(
                    "LevelUp_UpcomingReward_Text",
                    LocalizationManager.Instance.TranslateText(v)));
        }
    }
}
