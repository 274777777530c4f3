/*
 * Builds the logic elements of a coupon-claim panel from named paths under the panel, then
 * `SetData` fills in the title, reward icon and reward text and wires the single button. Clicking
 * the button first claims the rewards and then asks the owning scene to close, passing along the
 * finish callback. `SetData` has to run before any click, because the callbacks and the animation
 * repository are only assigned there. While the show or hide animation plays, the button is
 * disabled.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Timelines.Interfaces;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.CouponClaimPanel
{
	/// <summary>
	/// CouponClaimPanel
	/// </summary>
	public class CouponClaimPanelLogic : AParsedUserInterfaceBase, ICouponClaimPanel
	{
		public ILogicPanel CouponClaimPanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicGameObject ButtonGroup { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicLabel Title { get; private set; }
		public ILogicGameObject RewardGroup { get; private set; }
		public ILogicSimpleTexture RewardTexture { get; private set; }
		public ILogicLabel Reward { get; private set; }

		/// <summary>
		/// These four fields stay unset until `SetData` assigns them, so `OnButtonClicked` depends
		/// on `SetData` having run.
		/// </summary>
		[NotNull] private AnimationRepository mAnimations;
		[NotNull] private Action mClaimRewards;
		[NotNull] private Action<Action> mCloseScene;
		[NotNull] private Action mOnFinished;
		/// <summary>
		/// Created with the instance and released in `Dispose`, so bindings added in `SetData` live
		/// until the panel is disposed.
		/// </summary>
		[NotNull] private readonly BindingRepository mBindings = new BindingRepository();

		public CouponClaimPanelLogic([NotNull] AssetBundle source)
			: base("UserInterface/MetaUI/Panels/CouponClaimPanel", source)
		{
			CreateLogicInstances();
		}

		/// <summary>
		/// Every child element gets `CouponClaimPanel` as its parent, even nested ones such as
		/// `Button`, whose nesting appears only in the path string; each child is also added to
		/// both `LogicElementList` and the panel's `Children`.
		/// </summary>
		private void CreateLogicInstances()
		{
			// Initialize LogicUIElements.
			LogicElementList = new List<ILogicElement>();
			CouponClaimPanel = new LogicPanel(null, "/CouponClaimPanel/CouponClaimPanel");
			// The root panel is exposed through the base `Panel` property and, unlike its
			// children, is not added to `LogicElementList`.
			Panel = CouponClaimPanel;
			IntroTween = new LogicTweener(CouponClaimPanel, "/CouponClaimPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			CouponClaimPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(CouponClaimPanel, "/CouponClaimPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			CouponClaimPanel.Children.Add(OutroTween);
			ButtonGroup = new LogicGameObject(CouponClaimPanel, "/CouponClaimPanel/ButtonGroup");
			LogicElementList.Add(ButtonGroup);
			CouponClaimPanel.Children.Add(ButtonGroup);
			Button = new LogicButton(CouponClaimPanel, "/CouponClaimPanel/ButtonGroup/Button");
			LogicElementList.Add(Button);
			CouponClaimPanel.Children.Add(Button);

			Title = new LogicLabel(CouponClaimPanel, "/CouponClaimPanel/Title");
			LogicElementList.Add(Title);
			CouponClaimPanel.Children.Add(Title);
			RewardGroup = new LogicGameObject(CouponClaimPanel, "/CouponClaimPanel/RewardGroup");
			LogicElementList.Add(RewardGroup);
			CouponClaimPanel.Children.Add(RewardGroup);
			RewardTexture = new LogicSimpleTexture(CouponClaimPanel, "/CouponClaimPanel/RewardGroup/RewardTexture");
			LogicElementList.Add(RewardTexture);
			CouponClaimPanel.Children.Add(RewardTexture);
			Reward = new LogicLabel(CouponClaimPanel, "/CouponClaimPanel/RewardGroup/Reward");
			LogicElementList.Add(Reward);
			CouponClaimPanel.Children.Add(Reward);
		}

		protected override void InitializeLogicClass() { }

		public void SetData(
			[NotNull] Action claimRewards,
			[NotNull] CouponPackageData couponPackageData,
			[NotNull] Action<Action> closeScene,
			[NotNull] Action onFinished,
			[NotNull] IUIContext uiContext)
		{
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			mClaimRewards = claimRewards;
			mOnFinished = onFinished;
			mCloseScene = closeScene;

			mBindings.Click(Button, OnButtonClicked);
			// The button's enabled state is the inverse of `IsShowHideAnimating`, so it cannot be
			// clicked while the intro or outro tween runs.
			mBindings.Bind(IsShowHideAnimating, Button.Enabled(), (bool a) => !a);

			var reward = couponPackageData.Reward;

			// A null or empty `RewardIcon` falls back to the default texture path; any other value
			// is used as given.
			string icon = !string.IsNullOrEmpty(reward.RewardIcon) ? reward.RewardIcon : "GUI/Textures/General/reward_soft_currency";
			bool hasRewardText = !string.IsNullOrEmpty(reward.RewardString);
			string text = hasRewardText ? reward.RewardString : string.Empty;
			bool localize = reward.LocalizeRewardString;

			// Translation runs only when there is text and the flag is set; for example, an empty
			// `RewardString` with `LocalizeRewardString` true leaves `text` empty and the label
			// hidden.
			if (hasRewardText && localize)
				text = LocalizationManager.Instance.TranslateText(reward.RewardString);

			mBindings.BindOnce(icon, RewardTexture.Texture());
			mBindings.BindOnce(hasRewardText, Reward.Visible());
			mBindings.BindOnce(text, Reward.Text());

			// The display name is always translated, unlike the reward string, whose translation
			// depends on its flag.
			mBindings.BindOnce(LocalizationManager.Instance.TranslateText(couponPackageData.DisplayName), Title.Text());

			mAnimations.BindBasicShowHideAnimation(
				"Sound/UI/Show_Window_Head_0000",
				"Sound/UI/Hide_Window_Head_0000",
				IntroTween,
				0.35f,
				OutroTween,
				0,
				this);

			// Both repositories are initialized only after every binding and animation above has
			// been registered.
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		private void OnButtonClicked()
		{
			// Rewards are claimed before closing starts, and `mOnFinished` is handed to the scene,
			// which runs it only after the scene has been hidden.
			mClaimRewards();
			mCloseScene(mOnFinished);
		}

		public override void Dispose()
		{
			// Bindings are released before the base class disposes the panel.
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
