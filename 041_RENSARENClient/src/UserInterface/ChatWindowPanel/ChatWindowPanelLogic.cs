/*
 * Drives a chat input panel loaded from an asset bundle. The constructor wraps named elements of
 * the prefab under one root panel. SetData then binds input events, the current channel's online
 * count and the show/hide animations. Text is sent through whichever channel view model is current
 * when the user submits or clicks the button, after which the input is cleared and the button
 * disabled. SetData must run before these handlers can fire, since they read the fields it
 * assigns.
 */
namespace RENSAREN.Client.UserInterface.ChatWindowPanel
{
	using UnityEngine;
	using RENSAREN.Client.Interfaces.UserInterface.ChatWindowPanel;
	using System;
	using RENSAREN.Client.Interfaces.UserInterface;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
	using Dalvevio.Unity.NGUI.DataBinding;
	using RENSAREN.Client.UserInterface.Utilities;
	using RENSAREN.Client.UserInterface.Animations;
	using RENSAREN.Core.Compability.Logging;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;

	public class ChatWindowPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, IChatWindowPanel
	{
		/// <summary>
		/// Created only in SetData, so it is null until then; Dispose checks for null for that
		/// reason.
		/// </summary>
		private AnimationRepository mAnimations;
		private Action mOnSendError;
		private IObservableValue<IChatChannelViewModel> mChatChannelViewModel;
		/// <summary>
		/// Created with the instance rather than in SetData, so Dispose can call it even if SetData
		/// never ran.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel ChatWindowPanel { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicButton Button { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Icon { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicInput Input { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Count { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroTween { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroTween { get; private set; }

		public ChatWindowPanelLogic(AssetBundle source) 
			: base("UserInterface/MetaUI/Panels/ChatWindowPanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// Each element is built from its path in the prefab hierarchy, then added both to
		/// LogicElementList and to the root panel's Children. The root itself is only assigned to
		/// Panel and is not put in the list.
		/// </summary>
		private void CreateLogicInstances()
		{
			this.LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			this.ChatWindowPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/ChatWindowPanel/ChatWindowPanel");
			this.Panel = this.ChatWindowPanel;
			this.Button = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicButton(this.ChatWindowPanel, "/ChatWindowPanel/InputGroup/ButtonGroup/Button");
			this.LogicElementList.Add(this.Button);
			this.ChatWindowPanel.Children.Add(this.Button);
			this.Icon = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ChatWindowPanel, "/ChatWindowPanel/InputGroup/ButtonGroup/Button/Icon");
			this.LogicElementList.Add(this.Icon);
			this.ChatWindowPanel.Children.Add(this.Icon);
			this.Input = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicInput(this.ChatWindowPanel, "/ChatWindowPanel/InputGroup/Input");
			this.LogicElementList.Add(this.Input);
			this.ChatWindowPanel.Children.Add(this.Input);
			this.Count = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.ChatWindowPanel, "/ChatWindowPanel/TitleGroup/CountGroup/Count");
			this.LogicElementList.Add(this.Count);
			this.ChatWindowPanel.Children.Add(this.Count);
			this.IntroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatWindowPanel, "/ChatWindowPanel/IntroTween");
			this.LogicElementList.Add(this.IntroTween);
			this.ChatWindowPanel.Children.Add(this.IntroTween);
			this.OutroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatWindowPanel, "/ChatWindowPanel/OutroTween");
			this.LogicElementList.Add(this.OutroTween);
			this.ChatWindowPanel.Children.Add(this.OutroTween);
		}

		public override void Dispose()
		{
			if(mAnimations != null) mAnimations.Dispose();

			this.mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// Every binding and the animation setup are registered first. Initialize is called on each
		/// repository only after all registrations are in place.
		/// </summary>
		public void SetData(System.Action onSendError, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext)
		{
			this.mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
			this.mChatChannelViewModel = chatChannelViewModel;
			this.mOnSendError = onSendError;

			this.mBindings.TextSubmitted(Input, this.OnTextSubmitted);
			this.mBindings.Click(Input, this.OnInputFieldClick);
			this.mBindings.Click(Button, this.OnButtonClick);
			// OnChatChannelChanged receives the channel together with a BindingRepository. The
			// channel's own bindings are placed in that repository rather than in mBindings.
			this.mBindings.BindHierarchicalNotNull(mChatChannelViewModel, this.OnChatChannelChanged);
			// Keeps the send button in step with the input, for example "hi" (length 2) enables it
			// and an empty string disables it.
			this.mBindings.TextChanged(Input, v => this.Button.IsEnabled = v.Length > 0);
			this.mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000", IntroTween, OutroTween, this);
			this.mBindings.Initialize();
			this.mAnimations.Initialize();
		}

		private void OnChatChannelChanged(IChatChannelViewModel channel, BindingRepository bindings)
		{
			// Shows the channel's UsersOnline value on the Count label, formatted through the
			// translated-number text keyed "ChatWindow_PlayersInChat".
			bindings.Bind(channel.UsersOnline, Count.TranslatedNumber("ChatWindow_PlayersInChat"));
		}

		private void OnButtonClick()
		{
			this.SendMessage(this.Input.Text);
		}

		private void OnInputFieldClick()
		{
			this.Input.Selected = true;
		}

		private void OnTextSubmitted(object sender, TextSubmittedEventArgs e)
		{
			this.SendMessage(e.SubmittedValue);
		}

		/// <summary>
		/// Shared by the button click and text submission. If no channel is current, the text is
		/// not sent, but the input is still cleared. On a send error, the caller's callback runs
		/// before the error message is logged.
		/// </summary>
		private void SendMessage(string text)
		{
			if (mChatChannelViewModel.Value != null)
				this.mChatChannelViewModel.Value.SendMessage(text).OnError(e => {
					this.mOnSendError();
					Logger.Error("ChatWindowPanelLogic.SendMessage(): Encountered an error:\n{0}", new object[] { e.Error.Message });
				});

			// Clearing sets the panel back to its empty state, so the button is disabled to match,
			// as the TextChanged rule would also require.
			this.Input.Text = string.Empty;
			this.Button.IsEnabled = false;
		}

		/// <summary>
		/// The button starts disabled; the TextChanged binding from SetData enables it once text is
		/// typed.
		/// </summary>
		protected override void InitializeLogicClass()
		{
			this.Button.IsEnabled = false;
		}
	}
}
