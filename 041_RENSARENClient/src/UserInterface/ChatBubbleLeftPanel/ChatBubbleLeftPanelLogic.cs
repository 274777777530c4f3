/*
 * Shows one conversation line as a left-side chat bubble made of a text label and alpha fade-in
 * and fade-out tweeners, all resolved from the asset bundle at construction. SetData may be called
 * repeatedly. Each call first tears down the previous animation and binding repositories, then
 * builds a fresh animation repository. It passes the entry's side flag, speaker name and spoken
 * text, together with the label and tweeners, to a shared speech-bubble binding helper. Dispose
 * runs the same teardown before the base disposal.
 */
namespace RENSAREN.Client.UserInterface.ChatBubbleLeftPanel
{
	public class ChatBubbleLeftPanelLogic
		: Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase,
			Interfaces.UserInterface.ChatBubbleLeftPanel.IChatBubbleLeftPanel
	{
		private UserInterface.Animations.AnimationRepository mAnimations;
		private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings
			= new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel ChatBubbleLeftPanel { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener AlphaFadeInTween { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener AlphaFadeOutTween { get; private set; }

		public ChatBubbleLeftPanelLogic(UnityEngine.AssetBundle source)
			: base(@"UserInterface/MetaUI/Panels/ChatBubbleLeftPanel", source)
		{
			this.CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			this.LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();

			this.ChatBubbleLeftPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, @"/ChatBubbleLeftPanel/ChatBubbleLeftPanel");
			this.Panel = this.ChatBubbleLeftPanel;
			// The label's path sits one level deeper, under ContentGroup, but its logic parent is
			// still the root panel.
			this.Text = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicLabel(this.ChatBubbleLeftPanel, @"/ChatBubbleLeftPanel/ContentGroup/Text");
			this.LogicElementList.Add(this.Text);
			this.ChatBubbleLeftPanel.Children.Add(this.Text);
			this.AlphaFadeInTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatBubbleLeftPanel, @"/ChatBubbleLeftPanel/AlphaFadeInTween");
			this.LogicElementList.Add(this.AlphaFadeInTween);
			this.ChatBubbleLeftPanel.Children.Add(this.AlphaFadeInTween);
			this.AlphaFadeOutTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatBubbleLeftPanel, @"/ChatBubbleLeftPanel/AlphaFadeOutTween");
			this.LogicElementList.Add(this.AlphaFadeOutTween);
			this.ChatBubbleLeftPanel.Children.Add(this.AlphaFadeOutTween);
		}

		public override void Dispose()
		{
			this.DisposeBindings();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(ServerClientCommons.Interfaces.DynamicWindowData.ConversationData.ConversationItem entry, Interfaces.UserInterface.IUIContext uiContext)
		{
			// This releases the animations and bindings left from any earlier entry before new
			// ones are made. On the first call the animation repository is still null, so only the
			// bindings are disposed.
			this.DisposeBindings();
			this.mAnimations = new UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
			var spokenText = entry.SpokenText;
			UserInterface.Utilities.BindingRepositoryExtensions.BindConversationSpeechBubble(this.mBindings, this.mAnimations, this.ChatBubbleLeftPanel, this.Text, entry.IsChatBubbleLeft, entry.SpeakerName, spokenText, this.AlphaFadeInTween, this.AlphaFadeOutTween);
			// Both repositories are initialized only after the helper has declared every binding
			// on them.
			this.mBindings.Initialize();
			this.mAnimations.Initialize();
		}

		private void DisposeBindings()
		{
			// This stays null until SetData has run once.
			if(this.mAnimations != null) { this.mAnimations.Dispose(); }
			this.mBindings.Dispose();
		}
	}
}
