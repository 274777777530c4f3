/*
 * Builds and runs the end-of-match reward dialog. The constructor wraps each panel element by its
 * scene path. SetData then stores the view model and callbacks, binds name, avatar, level and
 * experience, and registers intro, outro and experience-bar animation chains. The experience chain
 * works from a level-up context, made by reading the account's old values before the temporary
 * experience reward is applied to the view model. When a mission bonus point reward exists, the
 * continue button stays hidden and the chain ends by handing off to the matches-played dialog.
 * Dispose releases the animations, the click handler and the bindings.
 */
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MatchesPlayedDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.RewardDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Metagameplay.Progression;

#pragma warning disable 109

namespace RENSAREN.Client.UserInterface.RewardDialogPanel
{
    public class RewardDialogPanelLogic : AParsedUserInterfaceBase, IRewardDialogPanel
    {
		/// <summary>
		/// Created in SetData, so it stays null until then; Dispose checks for that.
		/// </summary>
		private AnimationRepository mAnimations;
		private bool mIsWon;        
		/// <summary>
		/// Registrations made with BindOnce take effect when Initialize is called at the end of
		/// SetData.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		private IRewardScreenStateViewModel mRewardScreenStateViewModel;
		private IMatchesPlayedDialogPanel mMatchesPlayedDialogPanel;
		/// <summary>
		/// Invoked by this panel's button, and also passed on to the matches-played dialog when it
		/// takes over the button.
		/// </summary>
		private Action<ILogicElement, MouseActionEventArgs> mContinueAction;
		private IUIContext mUiContext;
		
		public ILogicPanel RewardDialogPanel { get; private set;}
		public ILogicSimpleTexture BackgroundStroke { get; private set;}
		public ILogicLabel Title { get; private set;}
		public ILogicButton ContinueButton { get; private set;}
		public ILogicSimpleTexture Avatar { get; private set;}
		public ILogicProgressbar PlayerExperience { get; private set;}
		public ILogicLabel PlayerName { get; private set;}
		public ILogicSprite PlayerLevelBackground { get; private set;}
		public ILogicLabel PlayerLevel { get; private set;}
		public ILogicTweener IntroTween { get; private set;}
		public ILogicTweener OutroTween { get; private set;}
		public ILogicTweener IntroTweenSpecial { get; private set;}

		public RewardDialogPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/RewardDialogPanel", source)
		{
			CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child goes into both LogicElementList and the panel's Children; the panel
            // itself is only assigned to the base Panel property.
            base.LogicElementList = new List<ILogicElement>();

			RewardDialogPanel = new LogicPanel(null, "/RewardDialogPanel/RewardDialogPanel");
			Panel = RewardDialogPanel;
			
			BackgroundStroke = new LogicSimpleTexture(RewardDialogPanel, "/RewardDialogPanel/TitleGroup/BackgroundStroke");
            LogicElementList.Add(BackgroundStroke);
            RewardDialogPanel.Children.Add(BackgroundStroke);
			
			Title = new LogicLabel(RewardDialogPanel, "/RewardDialogPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            RewardDialogPanel.Children.Add(Title);
			
			ContinueButton = new LogicButton(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/ContinueButton");
            LogicElementList.Add(ContinueButton);
            RewardDialogPanel.Children.Add(ContinueButton);
			
			Avatar = new LogicSimpleTexture(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/PlayerProfileGroup/AvatarGroup/Avatar");
            LogicElementList.Add(Avatar);
            RewardDialogPanel.Children.Add(Avatar);
			
			PlayerExperience = new LogicProgressbar(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/PlayerProfileGroup/ProgressGroup/PlayerExperience");
            LogicElementList.Add(PlayerExperience);
            RewardDialogPanel.Children.Add(PlayerExperience);
			
			PlayerName = new LogicLabel(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/PlayerProfileGroup/ProgressGroup/PlayerName");
            LogicElementList.Add(PlayerName);
            RewardDialogPanel.Children.Add(PlayerName);
			
			PlayerLevelBackground = new LogicSprite(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/PlayerProfileGroup/PlayerLevelGroup/PlayerLevelBackground");
            LogicElementList.Add(PlayerLevelBackground);
            RewardDialogPanel.Children.Add(PlayerLevelBackground);
			
			PlayerLevel = new LogicLabel(RewardDialogPanel, "/RewardDialogPanel/BottomGroup/PlayerProfileGroup/PlayerLevelGroup/PlayerLevel");
            LogicElementList.Add(PlayerLevel);
            RewardDialogPanel.Children.Add(PlayerLevel);
			
			IntroTween = new LogicTweener(RewardDialogPanel, "/RewardDialogPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            RewardDialogPanel.Children.Add(IntroTween);
			
			OutroTween = new LogicTweener(RewardDialogPanel, "/RewardDialogPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            RewardDialogPanel.Children.Add(OutroTween);
			
			IntroTweenSpecial = new LogicTweener(RewardDialogPanel, "/RewardDialogPanel/IntroTweenSpecial");
            LogicElementList.Add(IntroTweenSpecial);
            RewardDialogPanel.Children.Add(IntroTweenSpecial);
			
        }

        protected override void InitializeLogicClass()
        {
        }

		// USER INTERFACE LOGIC
		public void SetData(IMatchStatisticsProvider matchStatisticsProvider, IRewardScreenStateViewModel viewModel, bool isWon, IMatchesPlayedDialogPanel matchesPlayedDialogPanel, Action<ILogicElement, MouseActionEventArgs> continueAction, bool isRankedMatch, IUIContext uiContext)
		{
			// Store
			mUiContext = uiContext;

			// Setup
			ContinueButton.OnClick += OnButtonClick;
			// Starts hidden; the visibility binding below sets its real state when the bindings
			// initialize.
			ContinueButton.Visible = false;
			mContinueAction = continueAction;

			// Set Data
			mMatchesPlayedDialogPanel = matchesPlayedDialogPanel;
			mRewardScreenStateViewModel = viewModel;
			mIsWon = isWon;

			// Animations
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// Binding
			mBindings.BindOnce(mRewardScreenStateViewModel.AccounMetaDataViewModel.AccountName.Value, Utilities.Element.Text(PlayerName));
			mBindings.BindOnce(mRewardScreenStateViewModel.PlayerAvatar, Utilities.Image.Texture(Avatar));
			// The button is shown only when there is no mission bonus point reward; otherwise the
			// matches-played dialog is given the button and decides when to continue.
			mBindings.BindOnce (!mRewardScreenStateViewModel.HasMissionBonusPointReward (), Utilities.Element.Visible (ContinueButton));

			// Setup animations
			Utilities.MissionEndScreenExtensions.SetupVictoryDefeatTitleElement (
				mIsWon, 
				BackgroundStroke, 
				mRewardScreenStateViewModel.MatchOutcomeType,
				Title,
				uiContext.Config);

			// The argument is evaluated now, before GetLevelUpContext applies the reward, so the
			// bar starts at the pre-reward fraction.
			mBindings.BindOnce(GetRelativeXp(viewModel.Experience.Value, viewModel.ExperienceRequired.Value), Utilities.ProgressBar.Value(PlayerExperience));
			mBindings.BindOnce(mRewardScreenStateViewModel.AccounMetaDataViewModel.Level.Value, Utilities.Element.Text(PlayerLevel), Utilities.Number.ToString);

			// Bind
			BindIntroAnimation (isRankedMatch);
			// GetLevelUpContext changes the view model's experience, so it must run after the
			// bindings above have read the old values.
			BindOutroAnimation ();
			BindAnimations (GetLevelUpContext ());

			// Both repositories are initialized only after every binding and chain has been
			// registered.
			mBindings.Initialize();
			mAnimations.Initialize ();
		}

		private void BindOutroAnimation() {
			// On hide, the sound plays, then the outro tween runs, and HideFinished is called once
			// it ends.
			mAnimations.OnHide(this)
					.Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface))
					.Tween(OutroTween)
					.Do(HideFinished);
		}

		private void BindIntroAnimation(bool isRankedMatch) {
			// The chain waits 0.35 before playing the window sound.
			IAnimationChain chain = mAnimations.OnShow(this)
					.Wait(0.35f)
					.Do(() => SoundManager.PlaySound("Sound/UI/Show_Window_Head_0000", AudioChannel.ChannelType.UserInterface));

			// For a ranked match the panel is shown manually and animated with a single tweener
			if (isRankedMatch) {
				// Alpha is set to 1 directly so the panel is visible before the single tween runs.
				chain = chain
						.Do(() => { RewardDialogPanel.Alpha = 1.0f; })
						.Tween(IntroTween);
			} else {
				// Otherwise both intro tweeners run side by side, and the chain continues when
				// they are done.
				chain = chain
						.Parallel (
							(c) => c.Tween (IntroTween),            
							(c) => c.Tween (IntroTweenSpecial));
			}

			// ShowFinished is called only after the chosen intro tween or tweens have finished.
			chain.Do(ShowFinished);
		}

		//BUTTON CLICK
		private void OnButtonClick(ILogicElement logicelement, MouseActionEventArgs mouseactioneventargs)
		{
			mContinueAction.Invoke (logicelement, mouseactioneventargs);
		}

		// LEVEL UP
		private ILevelUpContext GetLevelUpContext() {
			// These old values must be read before ApplyTemporaryExperienceReward, which changes
			// the experience values.
			IAccountMetaDataViewModel accountMetaDataViewModel = mRewardScreenStateViewModel.AccounMetaDataViewModel;
			int oldExperienceRequired = accountMetaDataViewModel.ExperienceRequired.Value;
			int oldExperience = accountMetaDataViewModel.Experience.Value;
			int oldLevel = accountMetaDataViewModel.Level.Value;

			// Add reward to account experience
			mRewardScreenStateViewModel.ApplyTemporaryExperienceReward();

			int newExperience = mRewardScreenStateViewModel.Experience.Value;            
			// A level-up needs a positive old requirement and new experience at or above it. For
			// example, required 1000 and new 1250 gives a level-up with 250 on the new level. A
			// requirement of 0 never levels up, and only a single level step is computed.
			bool didLevelUp = oldExperienceRequired > 0 && !(newExperience < oldExperienceRequired);
			int newExperienceOnCurrentLevel = didLevelUp ? newExperience - oldExperienceRequired : newExperience;
			int newExperienceRequired = oldExperienceRequired;
			int newLevel = oldLevel;

			// If player leveled up, increase level and determine relative experience
			if (didLevelUp) {
				newLevel = oldLevel + 1;
				// The next level's XpRequired becomes the denominator for the leftover experience.
				PlayerLevelData nextLevelData = mRewardScreenStateViewModel.PlayerLevelDataLookup.GetPlayerLevelData(oldLevel + 1);
				newExperienceRequired = nextLevelData.XpRequired;
			}

			// Create level up context
			return new LevelUpContext { 
				AetherShellAmount = 0, 
				AetherShellIcon = "", 
				AetherShellName = "", 
				NewExperience = newExperienceOnCurrentLevel, 
				NewExperienceRequired = newExperienceRequired, 
				NewLevel = newLevel, 
				OldExperience = oldExperience, 
				OldExperienceRequired = oldExperienceRequired, 
				OldLevel = oldLevel, 
				TotalExperience = 0                
			};
		}

		private void BindAnimations(ILevelUpContext levelUpContext) {            
			// Reads the level-up result back from the context by comparing the two levels.
			bool didLevelUp = levelUpContext.OldLevel != levelUpContext.NewLevel;

			float oldExperiencePercentage = GetRelativeXp(levelUpContext.OldExperience, levelUpContext.OldExperienceRequired);
			float newExperiencePercentage = GetRelativeXp(levelUpContext.NewExperience, levelUpContext.NewExperienceRequired);
			// After a level-up, the first fill always runs to a full bar before the second fill
			// starts from zero.
			float experienceTargetAfterLevelUp = didLevelUp ? 1.0f : newExperiencePercentage;
			// The first fill's duration is the part of the bar left to fill, and the second fill's
			// duration is the new fraction. For example, 600/1000 gives 0.6 and a duration of 0.4,
			// while 250/1500 gives about 0.167 for both the target and the second duration.
			float toFromStart = (1.0f - 1.0f * oldExperiencePercentage);
			float toFromTarget = (1.0f * newExperiencePercentage);

			// Clamp durations to a valid range
			toFromStart = Math.Min(Math.Max(toFromStart, 0.0001f), 1.0f);
			// A full old bar would give 0, so the lower bound keeps every duration above zero.
			toFromTarget = Math.Min(Math.Max(toFromTarget, 0.0001f), 1.0f);

			// Write animation
			IAnimationChain chain = mAnimations.OnShow(this)
				.Wait(1.0f)
				.Do(() => { PlayerLevel.Text = levelUpContext.OldLevel.ToString(CultureInfo.InvariantCulture); })
				.Do(() => SoundManager.PlaySound("Sound/UI/XP_Bar_Filling_Up_0000", AudioChannel.ChannelType.UserInterface))
				.Linear (Utilities.ProgressBar.Value(PlayerExperience), oldExperiencePercentage, experienceTargetAfterLevelUp, toFromStart);

			if (didLevelUp) {
				// Switches the label to the new level and plays the level-up sound, ducking the
				// music channel with the given values.
				chain = chain
					.Do(() => { PlayerLevel.Text = levelUpContext.NewLevel.ToString(CultureInfo.InvariantCulture); })
						.Do(() => SoundManager.PlaySound (
							"Sound/UI/Level_Up_0001", 
							new AudioMixer (
								AudioChannel.ChannelType.UserInterface,
								new AudioChannelDucker (AudioChannel.ChannelType.Music, 0.2f, 0.2f, 0.1f))));
				// The second fill runs only if experience is left over on the new level; otherwise
				// the bar stays full.
				if (newExperiencePercentage > 0) {
					chain = chain
						.Do(() => { PlayerLevel.Text = levelUpContext.NewLevel.ToString(CultureInfo.InvariantCulture); })
						.Linear(Utilities.ProgressBar.Value(PlayerExperience), 0.0f, newExperiencePercentage, toFromTarget);
				}
			}

			// The hand-off happens at the end of the experience animation, so the matches-played
			// dialog appears only after the bar has finished.
			if (mRewardScreenStateViewModel.HasMissionBonusPointReward ())
				chain = chain.Do (SwitchForMatchesPlayedDialog);      
		}

		private void SwitchForMatchesPlayedDialog() {
			// The other dialog receives this panel's continue button and action, so it controls
			// when the player can continue.
			mMatchesPlayedDialogPanel.SetData (
				mRewardScreenStateViewModel, 
				ContinueButton,
				mContinueAction,
				mUiContext);
			mMatchesPlayedDialogPanel.Show ();
		}

		// HELPER
		private float GetRelativeXp(int xp, int xpRequired) {
			// A non-positive requirement shows a full bar, which also avoids dividing by zero.
			if (xpRequired <= 0)
				return 1.0f;
			
			// Fractions above 1 are clamped; for example, 1250/1000 becomes 1.
			return Mathf.Clamp01(xp / (float)xpRequired);
		}

		// UNLOADING
		public override void Dispose() {
			// Null when SetData was never called.
			if (mAnimations != null)
				mAnimations.Dispose ();
			// Removes the handler that SetData added to the button.
			ContinueButton.OnClick -= OnButtonClick;        
			mBindings.Dispose();
			
			base.Dispose();
		}
	}
}
