/*
 * Drives a combat chat bubble that shows one message on either the own side or the opponent side,
 * then hides itself after a timeout. The constructor resolves both side groups from the asset
 * bundle, each with a frame sprite and a message label. SetData picks the side from the message's
 * own flag and binds group visibility, text and friend-or-foe frame colours once. It then
 * schedules a delay task on the context's update dispatcher that calls Hide. The context is kept
 * so that Dispose can unschedule that task, if it has not completed, before the bindings and the
 * base are disposed.
 */
namespace RENSAREN.Client.UserInterface.ChatBubblePanel
{
	public class ChatBubblePanelLogic
		: Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase,
			Interfaces.UserInterface.ChatBubblePanel.IChatBubblePanel
	{
		private Core.Compability.Timing.DelayTask mDelayTask;
		private float mChatBubbleTimeout;
		private Interfaces.UserInterface.IUIContext mUiContext;
		private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings
			= new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel ChatBubblePanel { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject OpponentGroup { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite OpponentFrame { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel OpponentMessage { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject OwnGroup { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite OwnFrame { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel OwnMessage { get; private set; }

		public ChatBubblePanelLogic(UnityEngine.AssetBundle source)
			: base(@"UserInterface/CombatUI/Panels/ChatBubblePanel", source)
		{
			this.CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			this.LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();

			this.ChatBubblePanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, @"/ChatBubblePanel/ChatBubblePanel");
			this.Panel = this.ChatBubblePanel;
			// Frames and labels are nested below the side groups in their paths, yet every element
			// is registered directly as a child of the root panel.
			this.OpponentGroup = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicGameObject(this.ChatBubblePanel, @"/ChatBubblePanel/OpponentGroup");
			this.LogicElementList.Add(this.OpponentGroup);
			this.ChatBubblePanel.Children.Add(this.OpponentGroup);
			this.OpponentFrame = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ChatBubblePanel, @"/ChatBubblePanel/OpponentGroup/MessageBoxGroup/OpponentFrame");
			this.LogicElementList.Add(this.OpponentFrame);
			this.ChatBubblePanel.Children.Add(this.OpponentFrame);
			this.OpponentMessage = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.ChatBubblePanel, @"/ChatBubblePanel/OpponentGroup/MessageBoxGroup/OpponentMessage");
			this.LogicElementList.Add(this.OpponentMessage);
			this.ChatBubblePanel.Children.Add(this.OpponentMessage);
			this.OwnGroup = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicGameObject(this.ChatBubblePanel, @"/ChatBubblePanel/OwnGroup");
			this.LogicElementList.Add(this.OwnGroup);
			this.ChatBubblePanel.Children.Add(this.OwnGroup);
			this.OwnFrame = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSprite(this.ChatBubblePanel, @"/ChatBubblePanel/OwnGroup/MessageBoxGroup/OwnFrame");
			this.LogicElementList.Add(this.OwnFrame);
			this.ChatBubblePanel.Children.Add(this.OwnFrame);
			this.OwnMessage = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.ChatBubblePanel, @"/ChatBubblePanel/OwnGroup/MessageBoxGroup/OwnMessage");
			this.LogicElementList.Add(this.OwnMessage);
			this.ChatBubblePanel.Children.Add(this.OwnMessage);
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(Interfaces.ViewModels.MetaUI.ChatMessage chatMessage, float chatBubbleTimeout, Interfaces.UserInterface.IUIContext uiContext)
		{
			this.mUiContext = uiContext;
			this.mChatBubbleTimeout = chatBubbleTimeout;
			// Only the chosen side's label receives the text; the other label is left unchanged.
			var messageLabel = chatMessage.IsOwnMessage ? this.OwnMessage : this.OpponentMessage;
			// Exactly one group is visible. With IsOwnMessage true, the negating converter gives
			// false for the opponent group and OwnGroup shows; with IsOwnMessage false, the
			// reverse happens.
			this.mBindings.BindOnce(chatMessage.IsOwnMessage, UserInterface.Utilities.Element.Visible(this.OpponentGroup), b => !b);
			this.mBindings.BindOnce(chatMessage.IsOwnMessage, UserInterface.Utilities.Element.Visible(this.OwnGroup));
			this.mBindings.BindOnce(chatMessage.Text, UserInterface.Utilities.Element.Text(messageLabel));
			// Colours are bound to both frames whichever side is shown, with true marking the own
			// frame and false marking the opponent frame.
			UserInterface.Utilities.Helper.BindFriendFoeColors(this.mBindings, true, this.OwnFrame, uiContext.Config);
			UserInterface.Utilities.Helper.BindFriendFoeColors(this.mBindings, false, this.OpponentFrame, uiContext.Config);
			this.mBindings.Initialize();
			// The bubble hides itself once the timeout has passed.
			this.mDelayTask = new Core.Compability.Timing.DelayTask(this.mChatBubbleTimeout, this.Hide);
			// The task is kept in a field so that Dispose can find it and unschedule it.
			uiContext.UpdateDispatcher.Schedule(this.mDelayTask);
		}

		public override void Dispose()
		{
			this.UnscheduleDelayTask();
			this.mBindings.Dispose();
			base.Dispose();
		}

		private void UnscheduleDelayTask()
		{
			// The check is skipped when SetData never ran, so the still-null mUiContext is never
			// touched. It is also skipped once the task reports Completed.
			if(this.mDelayTask != null && !this.mDelayTask.Completed)
			{
				this.mUiContext.UpdateDispatcher.Unschedule(this.mDelayTask);
			}
		}
	}
}
