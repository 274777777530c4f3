/*
 * Builds a conversation overlay and steps through its lines one button click at a time. The
 * constructor creates an anchor per panel, attaches five panels and zeroes each panel's z
 * position, adding two more anchors with nothing attached. SetData must run before any click: it
 * stores the ConversationData, binds the button panel's click to ShowNextConversationItem, shows
 * the first item and, if PauseGame is set, freezes Time.timeScale. Each advance hands the current
 * item to the four character and bubble panels. Past the last item it blanks them, restores the
 * time scale and may fire a trigger, and Dispose restores the time scale when the conversation was
 * left unfinished.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CharacterLeftPanel;
using RENSAREN.Client.Interfaces.UserInterface.CharacterRightPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBubbleLeftPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBubbleRightPanel;
using RENSAREN.Client.Interfaces.UserInterface.Conversation01Scene;
using RENSAREN.Client.Interfaces.UserInterface.ConversationButtonPanel;
using RENSAREN.Client.UserInterface.ConversationButtonPanel;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
namespace RENSAREN.Client.UserInterface.Conversation01Scene
{
	using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Interfaces.Wrapper;
	using Dalvevio.Unity.NGUI.DataBinding;
	using Dalvevio.Unity.NGUI.Internal;
	using RENSAREN.Core.Compability.Interfaces.Trigger;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using CharacterLeftPanel;
	using CharacterRightPanel;
	using ChatBubbleLeftPanel;
	using ChatBubbleRightPanel;
	public class Conversation01SceneLogic : ABaseUserInterfaceScene, IConversation01Scene
	{
		public IAnchorWrapper Anchor_Button0
		{
			get;
			private set;
		}
		public IAnchorWrapper Anchor_BubbleRight1
		{
			get;
			private set;
		}
		public IAnchorWrapper Anchor_CharacterLeft2
		{
			get;
			private set;
		}
		public IAnchorWrapper AnchorLeftParent3
		{
			get;
			private set;
		}
		public IAnchorWrapper Anchor_BubbleLeft4
		{
			get;
			private set;
		}
		public IAnchorWrapper Anchor_CharacterRight5
		{
			get;
			private set;
		}
		public IAnchorWrapper AnchorRightParent6
		{
			get;
			private set;
		}
		public IConversationButtonPanel ConversationButtonPanel
		{
			get;
			private set;
		}
		public IChatBubbleRightPanel ChatBubbleRightPanel
		{
			get;
			private set;
		}
		public ICharacterLeftPanel CharacterLeftPanel
		{
			get;
			private set;
		}
		public IChatBubbleLeftPanel ChatBubbleLeftPanel
		{
			get;
			private set;
		}
		public ICharacterRightPanel CharacterRightPanel
		{
			get;
			private set;
		}
		/// <summary>
		/// Yields the five panels in a fixed order; Anchors below yields seven, because the two
		/// parent anchors have no panel.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return this.ConversationButtonPanel;
				yield return this.ChatBubbleRightPanel;
				yield return this.CharacterLeftPanel;
				yield return this.ChatBubbleLeftPanel;
				yield return this.CharacterRightPanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return this.Anchor_Button0;
				yield return this.Anchor_BubbleRight1;
				yield return this.Anchor_CharacterLeft2;
				yield return this.AnchorLeftParent3;
				yield return this.Anchor_BubbleLeft4;
				yield return this.Anchor_CharacterRight5;
				yield return this.AnchorRightParent6;
			}
		}
		/// <summary>
		/// Passes null to each panel constructor; the other constructor accepts ready-made panels
		/// instead.
		/// </summary>
		public Conversation01SceneLogic(ILogicRoot logicRoot) : this(logicRoot, new ConversationButtonPanelLogic(null), new ChatBubbleRightPanelLogic(null), new CharacterLeftPanelLogic(null), new ChatBubbleLeftPanelLogic(null), new CharacterRightPanelLogic(null))
		{
		}
		private readonly BindingRepository mBindings = new BindingRepository();
		/// <summary>
		/// Index of the next item to show; it is post-incremented on every advance, so it keeps
		/// growing past the end of the list.
		/// </summary>
		private int mCurrentConversationItemIndex;
		/// <summary>
		/// Time scale saved in SetData just before pausing; a saved 0 is restored as 1 so the game
		/// never stays frozen.
		/// </summary>
		private float mPreviousTimeScale;
		/// <summary>
		/// Set once the list runs out, so end handling runs only once and Dispose knows the time
		/// scale was already restored.
		/// </summary>
		private bool mConversationEnded;
		private IEnumerable<ConversationItem> mConversationItems;
		private ITriggerableElement mTriggerableElement;
		private ConversationData mContent;
		private IUIContext mUiContext;
		public Conversation01SceneLogic(ILogicRoot logicRoot, IConversationButtonPanel conversationbuttonpanel, IChatBubbleRightPanel chatbubblerightpanel, ICharacterLeftPanel characterleftpanel, IChatBubbleLeftPanel chatbubbleleftpanel, ICharacterRightPanel characterrightpanel) : base(logicRoot)
		{
			this.Anchor_Button0 = logicRoot.CreateAnchor("Anchor_Button0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.ConversationButtonPanel = conversationbuttonpanel;
			logicRoot.AttachPanelToAnchor(this.ConversationButtonPanel, this.Anchor_Button0);
			this.ConversationButtonPanel.Position = new Vector3(this.ConversationButtonPanel.Position.x, this.ConversationButtonPanel.Position.y, 0f);
			// The two bubble anchors differ from the character anchors only in the second vector,
			// (-324, 256) at bottom right and (324, 256) at bottom left, mirroring each other.
			this.Anchor_BubbleRight1 = logicRoot.CreateAnchor("Anchor_BubbleRight1", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(-324f, 256f), null, 0f);
			this.ChatBubbleRightPanel = chatbubblerightpanel;
			logicRoot.AttachPanelToAnchor(this.ChatBubbleRightPanel, this.Anchor_BubbleRight1);
			this.ChatBubbleRightPanel.Position = new Vector3(this.ChatBubbleRightPanel.Position.x, this.ChatBubbleRightPanel.Position.y, 0f);
			this.Anchor_CharacterLeft2 = logicRoot.CreateAnchor("Anchor_CharacterLeft2", UIAnchor.Side.BottomLeft, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.CharacterLeftPanel = characterleftpanel;
			logicRoot.AttachPanelToAnchor(this.CharacterLeftPanel, this.Anchor_CharacterLeft2);
			this.CharacterLeftPanel.Position = new Vector3(this.CharacterLeftPanel.Position.x, this.CharacterLeftPanel.Position.y, 0f);
			// No panel is attached to this anchor or to AnchorRightParent6; they are reachable
			// only through Anchors.
			this.AnchorLeftParent3 = logicRoot.CreateAnchor("AnchorLeftParent3", UIAnchor.Side.BottomLeft, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.Anchor_BubbleLeft4 = logicRoot.CreateAnchor("Anchor_BubbleLeft4", UIAnchor.Side.BottomLeft, new Vector2(0f, 0f), new Vector2(324f, 256f), null, 0f);
			this.ChatBubbleLeftPanel = chatbubbleleftpanel;
			logicRoot.AttachPanelToAnchor(this.ChatBubbleLeftPanel, this.Anchor_BubbleLeft4);
			this.ChatBubbleLeftPanel.Position = new Vector3(this.ChatBubbleLeftPanel.Position.x, this.ChatBubbleLeftPanel.Position.y, 0f);
			this.Anchor_CharacterRight5 = logicRoot.CreateAnchor("Anchor_CharacterRight5", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.CharacterRightPanel = characterrightpanel;
			logicRoot.AttachPanelToAnchor(this.CharacterRightPanel, this.Anchor_CharacterRight5);
			this.CharacterRightPanel.Position = new Vector3(this.CharacterRightPanel.Position.x, this.CharacterRightPanel.Position.y, 0f);
			this.AnchorRightParent6 = logicRoot.CreateAnchor("AnchorRightParent6", UIAnchor.Side.BottomRight, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			this.InitializeLogic();
		}
		public override void Dispose()
		{
			// Restores only a pause that end handling has not already undone; with a saved scale
			// of 0 it sets 1.
			if (this.mContent != null && this.mContent.PauseGame && !this.mConversationEnded)
			{
				Time.timeScale = ((this.mPreviousTimeScale == 0f) ? 1f : this.mPreviousTimeScale);
			}
			// Bindings are released before base disposal, so the button no longer calls
			// ShowNextConversationItem.
			this.mBindings.Dispose();
			base.Dispose();
		}
		private void InitializeLogic()
		{
		}
		public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
		{
			this.mUiContext = uiContext;
			// The as cast turns content of any other type into null, so a wrong type also throws
			// below.
			this.mContent = (content as ConversationData);
			if (this.mContent == null)
			{
				throw new InvalidOperationException("Content is null or invalid!");
			}
			this.mTriggerableElement = triggerableElement;
			this.mConversationItems = this.mContent.ConversationList;
			// The click binding is registered before Initialize, and the first item is shown right
			// after, moving the index from 0 to 1.
			this.mBindings.Click(this.ConversationButtonPanel.Button, new Action(this.ShowNextConversationItem));
			this.mBindings.Initialize();
			this.ShowNextConversationItem();
			if (this.mContent.PauseGame)
			{
				// The current scale is captured before it is set to 0, so both restore paths can
				// return to it.
				this.mPreviousTimeScale = Time.timeScale;
				Time.timeScale = 0f;
			}
		}
		private void ShowNextConversationItem()
		{
			// ElementAtOrDefault yields null past the end; with three items, calls read indexes 0,
			// 1 and 2, and the fourth reads 3, gets null and ends the conversation.
			ConversationItem conversationItem = this.mConversationItems.ElementAtOrDefault(this.mCurrentConversationItemIndex++);
			if (conversationItem != null)
			{
				this.ShowConversationItem(conversationItem);
				return;
			}
			// Extra clicks after the end do nothing.
			if (this.mConversationEnded)
			{
				return;
			}
			this.mConversationEnded = true;
			if (this.mContent.PauseGame)
			{
				Time.timeScale = ((this.mPreviousTimeScale == 0f) ? 1f : this.mPreviousTimeScale);
			}
			// A blank item clears the speaker icons and text on all four panels at the end.
			this.ShowConversationItem(new ConversationItem
			{
				IconSpeakerLeft = string.Empty,
				IconSpeakerRight = string.Empty,
				SpokenText = string.Empty
			});
			// Only positive callback ids fire, so 0 or a negative value means no follow-up
			// trigger.
			if (this.mContent.TriggerCallback > 0)
			{
				// The cast to ulong is safe because the id was checked to be positive.
				this.mTriggerableElement.Fire((ulong)this.mContent.TriggerCallback);
			}
		}
		private void ShowConversationItem(ConversationItem conversationItem)
		{
			// Every panel receives the same item along with the context stored in SetData.
			this.CharacterLeftPanel.SetData(conversationItem, this.mUiContext);
			this.ChatBubbleLeftPanel.SetData(conversationItem, this.mUiContext);
			this.CharacterRightPanel.SetData(conversationItem, this.mUiContext);
			this.ChatBubbleRightPanel.SetData(conversationItem, this.mUiContext);
		}
	}
}
