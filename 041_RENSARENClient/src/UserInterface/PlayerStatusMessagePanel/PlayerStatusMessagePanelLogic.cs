/*
 * Loads the player status message panel from an asset bundle path and wraps its avatar texture,
 * challenge and friend icons, level, name and message labels, and intro and outro tweeners as
 * logic elements. The constructor builds these wrappers at once. SetData then ties the panel to a
 * notification view model, creating the animation repository and a hierarchical binding that calls
 * OnCurrentNotificationChanged on the UI update dispatcher. Static helpers supply localized text
 * and commentator speech, and Dispose releases animations and bindings before the base panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Interfaces;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Audio;
using AnimationRepository_ = RENSAREN.Client.UserInterface.Animations.AnimationRepository;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessagePanel;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.UserInterface.Utilities;
namespace RENSAREN.Client.UserInterface.PlayerStatusMessagePanel {
	public partial class PlayerStatusMessagePanelLogic : AParsedUserInterfaceBase, IPlayerStatusMessagePanel {
		/// <summary>
		/// Stays null until SetData runs, which is why Dispose checks it first.
		/// </summary>
		private AnimationRepository_ mAnimations;
		private INotificationCenterViewModel mViewModel;
		/// <summary>
		/// Created with the instance, so Dispose can release it whether or not SetData was ever
		/// called.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		public ILogicPanel PlayerStatusMessagePanel { get; private set; }
		public ILogicSimpleTexture AvatarIcon { get; private set; }
		public ILogicGameObject IconChallenge { get; private set; }
		public ILogicGameObject IconFriend { get; private set; }
		public ILogicLabel PlayerLevel { get; private set; }
		public ILogicLabel Name { get; private set; }
		public ILogicLabel Message { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		/// <summary>
		/// The string is the prefab path inside the given bundle, and the scene passes a null
		/// bundle here.
		/// </summary>
		public PlayerStatusMessagePanelLogic (AssetBundle source): base("UserInterface/MetaUI/Panels/PlayerStatusMessagePanel", source) {
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances () {
			LogicElementList = new List<ILogicElement>();
			// The root panel has a null parent and becomes the base Panel, but only its children
			// go into LogicElementList.
			PlayerStatusMessagePanel = new LogicPanel(null, "/PlayerStatusMessagePanel/PlayerStatusMessagePanel");
			Panel = PlayerStatusMessagePanel;
			// Each child is registered twice, in the flat LogicElementList and in the panel's
			// Children, in the same order.
			AvatarIcon = new LogicSimpleTexture(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/AvatarIcon");
			LogicElementList.Add(AvatarIcon);
			PlayerStatusMessagePanel.Children.Add(AvatarIcon);
			IconChallenge = new LogicGameObject(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/IconChallenge");
			LogicElementList.Add(IconChallenge);
			PlayerStatusMessagePanel.Children.Add(IconChallenge);
			IconFriend = new LogicGameObject(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/IconFriend");
			LogicElementList.Add(IconFriend);
			PlayerStatusMessagePanel.Children.Add(IconFriend);
			PlayerLevel = new LogicLabel(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/LevelGroup/PlayerLevel");
			LogicElementList.Add(PlayerLevel);
			PlayerStatusMessagePanel.Children.Add(PlayerLevel);
			Name = new LogicLabel(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/Name");
			LogicElementList.Add(Name);
			PlayerStatusMessagePanel.Children.Add(Name);
			Message = new LogicLabel(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/ContentGroup/Message");
			LogicElementList.Add(Message);
			PlayerStatusMessagePanel.Children.Add(Message);
			IntroTween = new LogicTweener(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/IntroTween");
			LogicElementList.Add(IntroTween);
			PlayerStatusMessagePanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(PlayerStatusMessagePanel, "/PlayerStatusMessagePanel/OutroTween");
			LogicElementList.Add(OutroTween);
			PlayerStatusMessagePanel.Children.Add(OutroTween);
		}
		/// <summary>
		/// Animations and bindings are released before base.Dispose tears down the panel they act
		/// on.
		/// </summary>
		public override void Dispose () {
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
		protected override void InitializeLogicClass () {
			// The panel starts hidden until a notification arrives.
			Hide();
		}
		public void SetData (INotificationCenterViewModel viewModel, IUIContext uiContext) {
			mViewModel = viewModel;
			mAnimations = new AnimationRepository_(uiContext.UpdateDispatcher);
			// OnCurrentNotificationChanged runs on the update dispatcher whenever
			// CurrentNotification changes, with only non-null values passed through; Initialize
			// then starts the binding.
			mBindings.BindHierarchicalNotNull<INotificationViewModel>(viewModel.CurrentNotification, OnCurrentNotificationChanged, uiContext.UpdateDispatcher);
			mBindings.Initialize();
			mAnimations.Initialize();
		}
		private static string FormatPlayerLevel (int level) {
			// The level is the single format argument, so level 12 fills the key's placeholder
			// with 12.
			return LocalizationManager.Instance.TranslateText("otherplayer_playerlevel", new object[] { level });
		}
		private static string Translate (string text) {
			// An empty argument array translates the key with nothing substituted.
			return LocalizationManager.Instance.TranslateText(text, new object[0]);
		}
		private static void SpeakChallenged () {
			MetaCommentatorFactory.Instance.Speak("Sound/Commentator/Commentator_Challenged_0000");
		}
	}
}
