/*
 * Shows a chat channel's messages as a scrollable list of chat entry panels. The constructor
 * builds a root panel holding a content table and intro and outro tweeners. SetData then binds the
 * channel so its Messages collection drives adding and removing ChatEntryPanelLogic rows. Each new
 * row, and each Show, updates the draggable panel's bounds twice, once at once and once after a
 * delay, and moves the scrollbar to its end.
 */
namespace RENSAREN.Client.UserInterface.ScrollChatPanel {
	using System.Collections.Generic;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.NGUI.DataBinding;
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Client.Interfaces.UserInterface.ScrollChatPanel;
	using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
	using RENSAREN.Client.UserInterface.Animations;
	using RENSAREN.Client.UserInterface.ChatEntryPanel;
	using RENSAREN.Core.Compability.Interfaces.Timing;
	using RENSAREN.Core.Compability.Timing;
	using UnityEngine;

	public class ScrollChatPanelLogic : AParsedUserInterfaceBase, IScrollChatPanel {
		private const float UPDATE_BOUNDS_DELAY = 0.5f;

		#region parsed elements
		public ILogicPanel ScrollChatPanel { get; private set; }
		public ILogicTable ContentTable { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		#endregion

		#region implement interfaces

		public ILogicDraggablePanel DraggablePanel { get { return ScrollChatPanel.DraggablePanel; } }
		#endregion

		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		private ILogicScrollbar mScrollbar;
		private IUIContext mUiContext;

		public ScrollChatPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/ScrollChatPanel",
				   source) {
			CreateLogicInstances();
		}

		/// <summary>
		/// The root panel has a null parent and becomes Panel, but is not put in LogicElementList.
		/// Each child is both registered in that list and attached to the root's Children.
		/// </summary>
		private void CreateLogicInstances() {
			LogicElementList = new List<ILogicElement>();

			ScrollChatPanel = new LogicPanel(null, "/ScrollChatPanel/ScrollChatPanel");

			Panel = ScrollChatPanel;


			ContentTable = new LogicTable(ScrollChatPanel, "/ScrollChatPanel/ContentTable");
			LogicElementList.Add(ContentTable);
			ScrollChatPanel.Children.Add(ContentTable);


			IntroTween = new LogicTweener(ScrollChatPanel, "/ScrollChatPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			ScrollChatPanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(ScrollChatPanel, "/ScrollChatPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			ScrollChatPanel.Children.Add(OutroTween);
		}

		protected override void InitializeLogicClass() {
			// Links the root panel's dragging to ContentTable, the element whose rows scroll.
			ScrollChatPanel.InitializeDraggable(ContentTable);
		}

		public void SetData(
			ILogicScrollbar scrollBar,
			IObservableValue<IChatChannelViewModel> chatChannelViewModel,
			IUIContext uiContext) {
			// CreateChatEntry and UpdateScrollChatPanel both read mUiContext, so it is stored
			// before the bindings are initialized.
			mUiContext = uiContext;
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			mScrollbar = scrollBar;

			mBindings.BindHierarchicalNotNull(
				chatChannelViewModel,
				OnChatChannelChanged);

			ScrollChatPanel.DraggablePanel.VerticalScrollbar = scrollBar;

			mAnimations.BindBasicShowHideAnimation(
				IntroTween,
				OutroTween,
				this);

			mBindings.Initialize();

			mAnimations.Initialize();
		}

		private void OnChatChannelChanged(
			IChatChannelViewModel channel,
			BindingRepository bindings) {
			// Each message gets an entry from CreateChatEntry, and DisposeChatEntry receives
			// entries as they are removed.
			bindings.Template(
				channel.Messages,
				CreateChatEntry,
				DisposeChatEntry,
				new int[0]);
		}

		private void DisposeChatEntry(ChatEntryPanelLogic chatEntry) {
			ContentTable.Remove(chatEntry);
			ContentTable.Reposition();
		}

		private ChatEntryPanelLogic CreateChatEntry(
			ChatMessage message,
			int i) {
			var name = message.DisplayName;
			var chatEntry = new ChatEntryPanelLogic(null);
			ContentTable.Add(chatEntry);
			ContentTable.Reposition();

			chatEntry.SetData(
				name,
				message.Text,
				message.AvatarImage,
				message.IsOwnMessage,
				mUiContext);

			// Updates the bounds for the grown table and scrolls to the end, so the newest message
			// comes into view.
			UpdateScrollChatPanel();

			return chatEntry;
		}

		private void MoveScrollbarToEnd(bool shouldScroll, bool shouldMoveVertically) {
			// This reduces to: the panel can move vertically and (shouldScroll or not
			// shouldMoveVertically). With (true, true), the only arguments used, the value becomes
			// 1.0, the scrollbar's end. With (false, true) the scroll is skipped.
			if (ScrollChatPanel.DraggablePanel.ShouldMoveVertically && !(!shouldScroll && shouldMoveVertically))
				mScrollbar.Value = 1.0f;
		}

		public override void Show() {
			base.Show();
			UpdateScrollChatPanel();
		}

		private void UpdateScrollChatPanel() {
			// Runs the bounds update now and schedules it again after UPDATE_BOUNDS_DELAY. It
			// needs SetData to have run, because mUiContext is read here.
			InternUpdateScrollChatPanel();
			mUiContext.UpdateDispatcher.Schedule(new DelayTask(UPDATE_BOUNDS_DELAY,
																InternUpdateScrollChatPanel));
		}

		private void InternUpdateScrollChatPanel() {
			ScrollChatPanel.DraggablePanel.UpdateBounds(
				() => MoveScrollbarToEnd(true, true));
		}

		public override void Dispose() {
			// mAnimations is only created in SetData, so it is null if SetData never ran.
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
