/*
 * Hosts the right tutorial chat bubble in a scene. It anchors the panel to the top-right corner
 * and creates anchors for the button and the gradient. SetData takes untyped content, which must
 * be a DialogueData. A positive TriggerCallback makes the bubble clickable: a click hides the
 * bubble through an empty dialogue and then fires that callback on the triggerable element. Other
 * values show a gradient and no button.
 */
namespace RENSAREN.Client.UserInterface.TutorialChatBubbleRightScene
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleRightPanel;
    using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleRightScene;
    using RENSAREN.Client.UserInterface.TutorialChatBubbleRightPanel;
    using RENSAREN.Client.UserInterface.Utilities;
    using RENSAREN.Core.Compability.Interfaces.Trigger;
    using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
    using System;
    using System.Collections.Generic;
    
    
    public class TutorialChatBubbleRightSceneLogic : ABaseUserInterfaceScene, ITutorialChatBubbleRightScene
    {
        private DialogueData mContent;
        private readonly BindingRepository mBindings = new BindingRepository();
        private ITriggerableElement mTriggerableElement;
        private IEnumerable<ConversationData.ConversationItem> mConversationList;
        private IUIContext mUiContext;
        
        public IAnchorWrapper _Anchor_TutorialChatBubbleRight0 { get; private set; }
        public IAnchorWrapper Button1 { get; private set; }
        public IAnchorWrapper Gradient2 { get; private set; }
        public ITutorialChatBubbleRightPanel TutorialChatBubbleRightPanel { get; private set; }
        /// <summary>
        /// Yields the one bubble panel.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels {
get {
yield return TutorialChatBubbleRightPanel;
}
}
        /// <summary>
        /// Yields all three anchors created in the constructor.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors {
get {
yield return this._Anchor_TutorialChatBubbleRight0;
yield return this.Button1;
yield return this.Gradient2;
}
}

        /// <summary>
        /// Builds its own panel with no asset bundle.
        /// </summary>
        public TutorialChatBubbleRightSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TutorialChatBubbleRightPanelLogic(null))
        {}
        public TutorialChatBubbleRightSceneLogic(ILogicRoot logicRoot, ITutorialChatBubbleRightPanel tutorialchatbubblerightpanel)
            : base(logicRoot)
        {
            // The bubble's anchor sits at the top-right corner, with the panel offset by -110 on
            // both axes.
            this._Anchor_TutorialChatBubbleRight0 = logicRoot.CreateAnchor("_Anchor_TutorialChatBubbleRight0", UIAnchor.Side.TopRight, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(-110f, -110f));
            this.TutorialChatBubbleRightPanel = tutorialchatbubblerightpanel;
            logicRoot.AttachPanelToAnchor(this.TutorialChatBubbleRightPanel, _Anchor_TutorialChatBubbleRight0);
            // Only the z coordinate is reset to 0. The x and y the panel has after attaching are
            // kept.
            this.TutorialChatBubbleRightPanel.Position = new UnityEngine.Vector3(this.TutorialChatBubbleRightPanel.Position.x, this.TutorialChatBubbleRightPanel.Position.y, 0f);
            this.Button1 = logicRoot.CreateAnchor("Button1", UIAnchor.Side.Center, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f));
            this.Gradient2 = logicRoot.CreateAnchor("Gradient2", UIAnchor.Side.TopRight, new UnityEngine.Vector2(0f, 0f), new UnityEngine.Vector2(0f, 0f));
            this.InitializeLogic();
        }

        public override void Dispose()
        {
            this.mBindings.Dispose();
            base.Dispose();
        }

        private void InitializeLogic()
        {
        }

        /// <summary>
        /// The context is stored before ShowDialog, because the panel needs it to build its
        /// animations. Content that is null or not a DialogueData throws before any binding or
        /// visibility change.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            this.mUiContext = uiContext;
            this.mContent = content as DialogueData;
            if (this.mContent == null) throw new InvalidOperationException("Content is null or invalid!");
            this.mTriggerableElement = triggerableElement;
            // The click handler is bound only when there is a callback to fire. The button and the
            // gradient are exclusive: a TriggerCallback of 0 or less hides the button and shows
            // the gradient.
            if (this.mContent.TriggerCallback > 0) this.mBindings.Click(this.TutorialChatBubbleRightPanel.Button, this.OnClick);
            this.TutorialChatBubbleRightPanel.Button.Visible = this.mContent.TriggerCallback > 0;
            this.TutorialChatBubbleRightPanel.Gradient.Visible = this.mContent.TriggerCallback <= 0;
            this.mBindings.Initialize();
            this.ShowDialog(mContent);
        }

        /// <summary>
        /// The bubble is hidden first by passing dialogue with empty text, which makes the panel
        /// fade out and restore any paused time scale. After that the callback id, as an unsigned
        /// value, is fired.
        /// </summary>
        private void OnClick()
        {
            this.ShowDialog(new DialogueData { SpokenText = string.Empty });
            if (this.mContent.TriggerCallback > 0) this.mTriggerableElement.Fire((ulong)this.mContent.TriggerCallback);
        }

        /// <summary>
        /// Every dialogue change, including hiding, goes through the panel using the stored UI
        /// context.
        /// </summary>
        private void ShowDialog(DialogueData dialogData)
        {
            this.TutorialChatBubbleRightPanel.SetData(dialogData, mUiContext);
        }
    }
}
