/*
 * Builds and drives one achievement entry in a panel whose layout path and asset bundle are handed
 * to the base class. The constructor wraps each named layout element in a logic object, registers
 * it in LogicElementList and adds it as a child of the root panel. SetData then ties one
 * achievement view model to these elements: the icon, the localized title, a description that
 * joins localized text with progress, and the cash reward. It also binds the completion flag to
 * OnAchievementIsClaimed, which switches the whole entry between two looks. A muted sepia look is
 * used while the achievement is incomplete, and a faction-coloured look once it is complete. Every
 * binding sits in one repository, and Dispose releases it.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophyContentPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.FactionTrophyContentPanel
{
	public class FactionTrophyContentPanelLogic : AParsedUserInterfaceBase, IFactionTrophyContentPanel
	{
		#region IFactionTrophyContentPanel

		public ILogicPanel FactionTrophyContentPanel
		{
			get;
			private set;
		}

		public ILogicSprite Background
		{
			get;
			private set;
		}

		public ILogicSprite Frame
		{
			get;
			private set;
		}

		public ILogicSprite Gradient
		{
			get;
			private set;
		}

		public ILogicSimpleTexture Icon
		{
			get;
			private set;
		}

		public ILogicLabel Title
		{
			get;
			private set;
		}

		public ILogicSprite Underline
		{
			get;
			private set;
		}

		public ILogicLabel Description
		{
			get;
			private set;
		}

		public ILogicSimpleTexture RewardTexture
		{
			get;
			private set;
		}

		public ILogicSprite RewardShadow
		{
			get;
			private set;
		}

		public ILogicLabel Reward
		{
			get;
			private set;
		}

		public ILogicSimpleTexture Completed
		{
			get;
			private set;
		}
		#endregion

		/// <summary>
		/// Holds every binding made in SetData, so that Dispose can release all of them in one
		/// call.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		/// <summary>
		/// Runs CreateLogicInstances from the constructor, so the logic elements exist before any
		/// caller can reach SetData.
		/// </summary>
		public FactionTrophyContentPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/FactionTrophyContentPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			// The root panel is created with a null parent, and every other element below is
			// created with this panel as its parent.
			FactionTrophyContentPanel = new LogicPanel(null, "/FactionTrophyContentPanel/FactionTrophyContentPanel");
			// Exposes the root through the base class's Panel property as well as through the
			// interface property.
			Panel = FactionTrophyContentPanel;
			Background = new LogicSprite(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/BackgroundGroup/Background");
			LogicElementList.Add(Background);
			FactionTrophyContentPanel.Children.Add(Background);
			Frame = new LogicSprite(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/BackgroundGroup/Frame");
			LogicElementList.Add(Frame);
			FactionTrophyContentPanel.Children.Add(Frame);
			Gradient = new LogicSprite(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/BackgroundGroup/Gradient");
			LogicElementList.Add(Gradient);
			FactionTrophyContentPanel.Children.Add(Gradient);
			Icon = new LogicSimpleTexture(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/ContentGroup/Icon");
			LogicElementList.Add(Icon);
			FactionTrophyContentPanel.Children.Add(Icon);
			Title = new LogicLabel(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/ContentGroup/TextGroup/Title");
			LogicElementList.Add(Title);
			FactionTrophyContentPanel.Children.Add(Title);
			Underline = new LogicSprite(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/ContentGroup/TextGroup/Underline");
			LogicElementList.Add(Underline);
			FactionTrophyContentPanel.Children.Add(Underline);
			Description = new LogicLabel(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/ContentGroup/TextGroup/Description");
			LogicElementList.Add(Description);
			FactionTrophyContentPanel.Children.Add(Description);
			RewardTexture = new LogicSimpleTexture(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/RewardGroup/RewardTexture");
			LogicElementList.Add(RewardTexture);
			FactionTrophyContentPanel.Children.Add(RewardTexture);
			// Its path nests under RewardTexture, yet like every other element it is parented and
			// registered directly on the root panel.
			RewardShadow = new LogicSprite(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/RewardGroup/RewardTexture/RewardShadow");
			LogicElementList.Add(RewardShadow);
			FactionTrophyContentPanel.Children.Add(RewardShadow);
			Reward = new LogicLabel(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/RewardGroup/Reward");
			LogicElementList.Add(Reward);
			FactionTrophyContentPanel.Children.Add(Reward);
			Completed = new LogicSimpleTexture(FactionTrophyContentPanel, "/FactionTrophyContentPanel/OffsetGroup/Completed");
			LogicElementList.Add(Completed);
			FactionTrophyContentPanel.Children.Add(Completed);
		}

		protected override void InitializeLogicClass()
		{
		}

		IAchievementViewModel mAchievementViewModel;

		private IUIContext mUiContext;

		/// <summary>
		/// Stores the context and the view model before any binding is made, because
		/// OnAchievementIsClaimed reads both of them.
		/// </summary>
		public void SetData(IAchievementViewModel achievementViewModel, IUIContext uiConfig)
		{
			mUiContext = uiConfig;
			mAchievementViewModel = achievementViewModel;
			mBindings.BindOnce(achievementViewModel.PresentationData.Icon, Image.Texture(Icon));
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(achievementViewModel.PresentationData.Title), Element.Text(Title));

			var localizedDescription = LocalizationManager.Instance.TranslateText(achievementViewModel.PresentationData.Description);
			// The description is rebuilt from ProgressString and IsComplete through one format
			// key. For example, progress "3/5" on an incomplete achievement is passed in as the
			// third argument, while an empty progress string or a completed achievement passes
			// string.Empty instead.
			mBindings.MultiBind(achievementViewModel.ProgressString, achievementViewModel.IsComplete, Element.Text(Description),(progress,isComplete)=>LocalizationManager.Instance.TranslateText("DailyQuestEntryPanel_DescriptionText", localizedDescription,string.IsNullOrEmpty(progress) || isComplete?string.Empty:progress));
			// Number.ToString turns the cash value into the Reward label's text.
			mBindings.BindOnce(achievementViewModel.CashReward.Value, Element.Text(Reward), Number.ToString);
			mBindings.Bind(achievementViewModel.IsComplete, OnAchievementIsClaimed);
			// Initialize is called only after every binding has been registered.
			mBindings.Initialize();
		}

		/// <summary>
		/// Despite the "Claimed" name, this handler receives the completion flag bound in SetData,
		/// and it restyles the whole entry from that one value.
		/// </summary>
		private void OnAchievementIsClaimed(bool isCompleted)
		{
			var config = mUiContext.Config;
			// A completed entry takes its background from the achievement's faction colour, and an
			// incomplete one takes the configured sepia colour.
			var backgroundColor = isCompleted ? mAchievementViewModel.AchievementData.Faction.FactionColor.ToUnity() : config.SepiaColor.ToUnity();
			var borderColor = isCompleted ? config.White128.ToUnity() : config.SepiaDarkColor.ToUnity();
			var titleColor = isCompleted ? Color.white : config.SepiaDarkColor.ToUnity();
			var rewardColor = isCompleted ? Color.white : config.SepiaColor.ToUnity();
			var textEffect = isCompleted ? UILabel.Effect.Shadow : UILabel.Effect.None;
			//Visibility
			Completed.Visible = isCompleted;
			Gradient.Visible = isCompleted;
			RewardShadow.Visible = isCompleted;
			//Background/Border
			Background.Color = backgroundColor;
			Frame.Color = borderColor;
			Underline.Color = borderColor;
			//TextEffect
			Title.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = textEffect;
			Description.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = textEffect;
			Reward.ConnectorComponent.GameObject.GetComponent<UILabel>().effectStyle = textEffect;
			// TextColor
			Title.Color = titleColor;
			Description.Color = titleColor;
			Reward.Color = rewardColor;
			//Icon&Reward
			Image.SaturationToBool(Icon).Invoke(isCompleted);
			Image.SepiaTintingToBool(Icon).Invoke(!isCompleted);
			Image.SaturationToBool(RewardTexture).Invoke(isCompleted);
			Image.SepiaTintingToBool(RewardTexture).Invoke(!isCompleted);
		}
		
		/// <summary>
		/// The bindings are released before the base disposal runs.
		/// </summary>
		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
