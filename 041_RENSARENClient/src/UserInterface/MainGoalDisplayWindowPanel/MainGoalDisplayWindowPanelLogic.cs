/*
 * Shows the current main goal as an unlock title, description, icon, progress label, a table of
 * requirement panels and a claim button. The constructor builds the logic elements. SetData wires
 * the rest: a hierarchical binding on a local achievement observable rebuilds the content through
 * BindData whenever that observable changes. Show and hide sequences play sounds and tweens. A
 * triggered sequence fires when the view model's active achievement becomes non-null; it tweens
 * out, swaps the displayed achievement, tweens back in and clears the claiming flag. SetData must
 * run before the table is filled, because each requirement panel needs mUiContext.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ContentMainGoalRequirementPanel;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MainGoalDisplayWindowPanel
{
	public class MainGoalDisplayWindowPanelLogic : AParsedUserInterfaceBase, IMainGoalDisplayWindowPanel
	{
		/// <summary>
		/// Each requirement panel added to the table schedules a delayed re-layout of this length,
		/// in addition to the immediate one in AddToTable.
		/// </summary>
		private const float REPOSITION_DELAY_IN_SECONDS = 0.05f;
		//Logic References

		public ILogicPanel MainGoalDisplayWindowPanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicGameObject ButtonGroup { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicLabel Progress { get; private set; }
		public ILogicTable ProgressTable { get; private set; }
		public ILogicSimpleTexture UnlockTexture { get; private set; }
		public ILogicLabel UnlockTitle { get; private set; }
		public ILogicLabel UnlockText { get; private set; }
		/// <summary>
		/// Created only in SetData, so it is null until then; Dispose checks for that.
		/// </summary>
		private AnimationRepository mAnimations;

		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Requirement panels now in ProgressTable, kept so ClearTable can dispose them before each
		/// rebuild.
		/// </summary>
		private readonly List<IUserInterfaceBase> mPanelList = new List<IUserInterfaceBase>();

		private IMainGoalDisplayViewModel mMainGoalDisplayViewModel;
		/// <summary>
		/// Local copy of the displayed achievement. It starts from the active achievement at
		/// SetData time and is reassigned only midway through the claim sequence, after the outro
		/// tween has hidden the old content.
		/// </summary>
		private IObservableVariable<IAchievementViewModel> mCurrentAchievement;
		private IObservableVariable<bool> mIsClaiming;
		private IUIContext mUiContext;

		public MainGoalDisplayWindowPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/MainGoalDisplayWindowPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			// The root has no parent. Every other element is attached to it directly, even nested
			// paths such as ButtonGroup/Button, so the hierarchy is one flat level of children.
			MainGoalDisplayWindowPanel = new LogicPanel(null, "/MainGoalDisplayWindowPanel/MainGoalDisplayWindowPanel");
			Panel = MainGoalDisplayWindowPanel;

			IntroTween = new LogicTweener(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			MainGoalDisplayWindowPanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			MainGoalDisplayWindowPanel.Children.Add(OutroTween);

			ButtonGroup = new LogicGameObject(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/ButtonGroup");
			LogicElementList.Add(ButtonGroup);
			MainGoalDisplayWindowPanel.Children.Add(ButtonGroup);

			Button = new LogicButton(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/ButtonGroup/Button");
			LogicElementList.Add(Button);
			MainGoalDisplayWindowPanel.Children.Add(Button);

			Progress = new LogicLabel(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/ProgressGroup/Progress");
			LogicElementList.Add(Progress);
			MainGoalDisplayWindowPanel.Children.Add(Progress);

			ProgressTable = new LogicTable(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/ProgressGroup/ProgressTable");
			LogicElementList.Add(ProgressTable);
			MainGoalDisplayWindowPanel.Children.Add(ProgressTable);

			UnlockTexture = new LogicSimpleTexture(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/UnlockGroup/UnlockTexture");
			LogicElementList.Add(UnlockTexture);
			MainGoalDisplayWindowPanel.Children.Add(UnlockTexture);

			UnlockTitle = new LogicLabel(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/UnlockGroup/UnlockTextGroup/UnlockTitle");
			LogicElementList.Add(UnlockTitle);
			MainGoalDisplayWindowPanel.Children.Add(UnlockTitle);

			UnlockText = new LogicLabel(MainGoalDisplayWindowPanel, "/MainGoalDisplayWindowPanel/UnlockGroup/UnlockTextGroup/UnlockText");
			LogicElementList.Add(UnlockText);
			MainGoalDisplayWindowPanel.Children.Add(UnlockText);
		}

		public override void Dispose()
		{
			// Calling Dispose before SetData leaves this null.
			if (mAnimations != null)
				mAnimations.Dispose();

			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
		}

		private void MetaCommentatorAction()
		{
			// Guards against having no active achievement. On show, the commentator speaks only if
			// the goal is already complete.
			if (mMainGoalDisplayViewModel.ActiveAchievementViewModelObservable.Value != null && mMainGoalDisplayViewModel.ActiveAchievementViewModelObservable.Value.IsComplete.Value)
			{
				CommentatorQuestCompleted();
			}
		}

		private static void CommentatorQuestCompleted()
		{
			Dalvevio.Unity.Audio.MetaCommentatorFactory.Instance.SpeakOnFirstWithBackup("Sound/Commentator/Commentator_Tutorial_MainMenuUnlocked_0000", "Sound/Commentator/Commentator_Mainquestcompleted_0000");
		}
		/// <summary>
		/// Runs whenever IsComplete changes, but speaks only when it is true and the panel is
		/// visible. A completion seen while hidden is voiced by MetaCommentatorAction in the show
		/// sequence instead.
		/// </summary>
		private void MetaCommentatorBindingAction(bool doExecute)
		{
			if (doExecute && Visible)
				CommentatorQuestCompleted();
		}
		public void SetData(IMainGoalDisplayViewModel mainGoalDisplayViewModel, IObservableVariable<bool> isClaiming, Action hideScene, IUIContext uiContext)
		{
			mUiContext = uiContext;
			mIsClaiming = isClaiming;

			// A separate observable wrapping the current value, so the view model changing does
			// not rebind the content immediately.
			mCurrentAchievement = new ObservableAchievementViewModel(mainGoalDisplayViewModel.ActiveAchievementViewModelObservable.Value);

			mMainGoalDisplayViewModel = mainGoalDisplayViewModel;

			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// Each time mCurrentAchievement changes, BindData runs for the new value with the
			// binding repository it is given.
			mBindings.BindHierarchical(mCurrentAchievement, (achievement, bindings) => BindData(achievement, mainGoalDisplayViewModel, bindings));
			// Two handlers share the button: this one sets the claiming flag and label, and the
			// next asks the view model to claim.
			mBindings.Click(Button, OnClaimButtonClicked);
			mBindings.Click(Button, mainGoalDisplayViewModel.ClaimActiveAchievement);
			// Show: wait 0.35 s, maybe let the commentator speak, play a sound, run the intro
			// tween, then ShowFinished.
			mAnimations.OnShow(this).Wait(0.35f).Do(MetaCommentatorAction).Do(() => SoundManager.PlaySound("Sound/UI/Show_Dialogue_0001", AudioChannel.ChannelType.UserInterface)).Tween(IntroTween).Do(ShowFinished);
			// Hide: play a sound, run the outro tween, then HideFinished.
			mAnimations.OnHide(this).Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", AudioChannel.ChannelType.UserInterface)).Tween(OutroTween).Do(HideFinished);
			// Claim sequence. It disables the button, plays the unlock sound, waits 0.25 s and
			// tweens out. Next it shows the new achievement, waits 1.7 s and tweens in. Finally it
			// clears mIsClaiming, which re-enables the button through the MultiBind in BindData.
			mAnimations.TriggerOn(mainGoalDisplayViewModel.ActiveAchievementViewModelObservable, Is<IAchievementViewModel>.NotNullPredicate)
				.Do(() => Button.IsEnabled = false)
				.Do(() => SoundManager.PlaySound("Sound/UI/Item_unlocked_0001", AudioChannel.ChannelType.UserInterface))
				.Wait(0.25f)
				.Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", AudioChannel.ChannelType.UserInterface))
				.Tween(OutroTween)
				.Do(() => mCurrentAchievement.Value = mainGoalDisplayViewModel.ActiveAchievementViewModelObservable.Value)
				.Wait(1.7f)
				.Do(() => SoundManager.PlaySound("Sound/UI/Show_Dialogue_0001", AudioChannel.ChannelType.UserInterface))
				.Tween(IntroTween)
				.Do(() => mIsClaiming.Value = false);

			// Calls hideScene when HasActiveMainGoal turns false; true values are ignored.
			mBindings.ConditionalBind(mainGoalDisplayViewModel.HasActiveMainGoal, v => hideScene(), v => !v);
			// Both repositories are initialized only after every binding and sequence has been
			// registered.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		private void OnClaimButtonClicked()
		{
			// Setting this disables the button through the MultiBind in BindData.
			mIsClaiming.Value = true;
			Button.Text = LocalizationManager.Instance.TranslateText("MainGoal_ButtonClaimingText");
		}

		private void BindData(IAchievementViewModel achievementViewModel, IMainGoalDisplayViewModel mainGoalDisplayViewModel, BindingRepository bindings)
		{
			IObservableCollection<IAchievementViewModel> achievementViewModels = mainGoalDisplayViewModel.ActiveReferencedAchievementViewModels;

			// On null, the labels and table keep their earlier content, and no bindings are added.
			if (achievementViewModel == null)
			{
				Logger.Warning("AchievementViewModel for MainGoalDisplayWindowPanelLogic is null");
				return;
			}

			// Also replaces the claiming text left on the button by OnClaimButtonClicked.
			Button.Text = LocalizationManager.Instance.TranslateText("MainGoal_ButtonUnlock");
			bindings.Bind(achievementViewModel.IsComplete, MetaCommentatorBindingAction);
			bindings.BindLocalizedTextOnce(achievementViewModel.PresentationData.UnlockTitle, UnlockTitle.Text());
			bindings.BindLocalizedTextOnce(achievementViewModel.PresentationData.UnlockDescription, UnlockText.Text());
			bindings.Bind(achievementViewModel.IsComplete, Button.Visible());
			bindings.Bind(achievementViewModel.IsComplete, ButtonGroup.Enabled());
			// Enabled only when neither claiming nor a show or hide animation is running; for
			// example, claiming false and animating true gives disabled.
			bindings.MultiBind(mIsClaiming, IsShowHideAnimating, Button.Enabled(), (claiming, animating) => !claiming && !animating);
			// The raw progress string is passed as an argument to the localized template.
			bindings.Bind(mainGoalDisplayViewModel.ProgressString, Progress.Text(), p => LocalizationManager.Instance.TranslateText("MainGoal_TitleRequires", p));

			// Cleared first so that rebinding after a claim does not duplicate requirement panels.
			ClearTable();
			AddToTable(achievementViewModels);

			bindings.BindOnce(achievementViewModel.PresentationData.UnlockIcon, UnlockTexture.Texture());
		}

		private void AddToTable(IEnumerable<IAchievementViewModel> activeReferencedAchievementViewModels)
		{
			foreach (IAchievementViewModel achievementViewModel in activeReferencedAchievementViewModels)
			{
				OnReferencedAchievementAdded(achievementViewModel);
			}

			// Immediate layout pass; each added panel also schedules a delayed one.
			ProgressTable.Reposition();
		}

		private void ClearTable()
		{
			foreach (IUserInterfaceBase userInterfaceBase in mPanelList)
			{
				userInterfaceBase.Dispose();
			}

			mPanelList.Clear();
			// The panel logics are disposed first, then the table's own content is removed.
			ProgressTable.ClearAllContent();
		}

		private void OnReferencedAchievementAdded(IAchievementViewModel achievementViewModel)
		{
			// Created with a null asset source, attached to the table, and only then given its
			// data.
			ContentMainGoalRequirementPanelLogic panelLogic = new ContentMainGoalRequirementPanelLogic(null);
			ProgressTable.Add(panelLogic);
			panelLogic.SetData(achievementViewModel, mUiContext);
			// The delayed re-layout is wrapped in try/catch, so a failing pass only logs a warning
			// instead of escaping the dispatcher callback.
			mUiContext.UpdateDispatcher.Schedule(new DelayTask(REPOSITION_DELAY_IN_SECONDS, () =>
			{
				try
				{
					ProgressTable.Reposition();
				}
				catch (Exception e)
				{
					Logger.Warning("MainGoalDisplayWindowPanelLogic.OnReferencedAchievementAdded(): An exception occured: {0}:\n{1}\n----------- StackTrace -----------\n{2}", e.GetType(), e.Message, e.StackTrace);
				}
			}));
			// Tracked here so that the next ClearTable disposes it.
			mPanelList.Add(panelLogic);
		}
	}
}
