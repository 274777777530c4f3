/*
 * Builds the logic-side model of the right-hand chat bubble panel and fills it from one
 * conversation entry. The constructor creates the root panel, a text label and two alpha tweeners,
 * and registers each child in both LogicElementList and the panel's Children. SetData takes an
 * entry and a UI context. It releases the previous bindings and animations, builds a new animation
 * repository, binds the speaker name, chosen text and fade tweens, then initializes bindings
 * before animations. Dispose releases the same two resources before the base class.
 */
namespace RENSAREN.Client.UserInterface.ChatBubbleRightPanel
{
    using System.Collections.Generic;

    using Dalvevio.Core.Unity;
    using Dalvevio.Unity;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.Timelines.Interfaces;
    using global::RENSAREN.Client.UserInterface.Animations;
    using global::RENSAREN.Client.UserInterface.Utilities;
    using global::RENSAREN.Core.Compability.Utilities;
    using static global::RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;

    public class ChatBubbleRightPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.ChatBubbleRightPanel.IChatBubbleRightPanel
    {
        /// <summary>
        /// Root element, created with a null parent and also stored in the base Panel property;
        /// every other element uses it as parent.
        /// </summary>
        public ILogicPanel ChatBubbleRightPanel { get; private set; }
        public ILogicLabel Text { get; private set; }
        public ILogicTweener AlphaFadeInTween { get; private set; }
        public ILogicTweener AlphaFadeOutTween { get; private set; }

        /// <summary>
        /// Null until the first SetData; it is replaced on each later call.
        /// </summary>
        private AnimationRepository mAnimations;
        
        private readonly BindingRepository mBindings = new BindingRepository();

        
        public ChatBubbleRightPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ChatBubbleRightPanel", source)
        {
            CreateLogicInstances();
        }


        private void CreateLogicInstances()
        {
            // The root panel is not added here, so after construction the list holds exactly Text
            // and the two tweeners.
            LogicElementList = new List<ILogicElement>();

            ChatBubbleRightPanel = new LogicPanel(null, "/ChatBubbleRightPanel/ChatBubbleRightPanel");
            Panel = ChatBubbleRightPanel;

            Text = new LogicLabel(ChatBubbleRightPanel, "/ChatBubbleRightPanel/ContentGroup/Text");
            LogicElementList.Add(Text);
            ChatBubbleRightPanel.Children.Add(Text);

            AlphaFadeInTween = new LogicTweener(ChatBubbleRightPanel, "/ChatBubbleRightPanel/AlphaFadeInTween");
            LogicElementList.Add(AlphaFadeInTween);
            ChatBubbleRightPanel.Children.Add(AlphaFadeInTween);

            AlphaFadeOutTween = new LogicTweener(ChatBubbleRightPanel, "/ChatBubbleRightPanel/AlphaFadeOutTween");
            LogicElementList.Add(AlphaFadeOutTween);
            ChatBubbleRightPanel.Children.Add(AlphaFadeOutTween);
        }

        public override void Dispose()
        {
            DisposeBindings();
            
            base.Dispose();
        }

        protected override void InitializeLogicClass() { }

        public void SetData(ConversationItem entry, Interfaces.UserInterface.IUIContext uiContext)
        {
            // Releasing first lets SetData be called again for a new entry without the old
            // bubble's animations staying alive.
            DisposeBindings();
            
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // On mobile with SpokenTextMobile "Hi" the bubble shows "Hi"; on mobile with blank or
            // whitespace-only mobile text, or on any non-mobile platform, SpokenText is used.
            var talkedText = !ClientRuntimePlatform.Instance.IsMobile || entry.SpokenTextMobile.IsNullOrWhitespace() ?
                entry.SpokenText : entry.SpokenTextMobile;

            // The side flag is the negation of entry.IsChatBubbleLeft, so an entry with
            // IsChatBubbleLeft true passes false here.
            mBindings.BindConversationSpeechBubble(mAnimations, this.ChatBubbleRightPanel, this.Text, !entry.IsChatBubbleLeft,
                entry.SpeakerName, talkedText, AlphaFadeInTween, AlphaFadeOutTween);

            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void DisposeBindings()
        {
            // Guards a Dispose or SetData call made before any repository was created.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
        }
    }
}
