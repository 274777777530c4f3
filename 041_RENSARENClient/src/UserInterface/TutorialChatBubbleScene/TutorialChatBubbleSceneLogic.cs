/*
 * Drives a tutorial speech bubble: the scene builds three anchors, docks the single bubble panel
 * on the top-left one, and shows dialogue text passed in through SetData. SetData must run before
 * any click, because it stores the UI context, the triggerable element and the DialogueData that
 * OnClick and ShowDialog read. When the dialogue carries a positive TriggerCallback, the panel
 * button is shown and wired. A click empties the bubble and fires that callback id on the
 * triggerable element. Without a callback, the gradient is shown in place of the button and no
 * click is bound.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubblePanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleScene;
using RENSAREN.Client.UserInterface.TutorialChatBubblePanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using System;
using System.Collections.Generic;
using UnityEngine;

using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compability;

namespace RENSAREN.Client.UserInterface.TutorialChatBubbleScene
{
    public class TutorialChatBubbleSceneLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.ABaseUserInterfaceScene, ITutorialChatBubbleScene
    {
        #region Private fields

        /// <summary>
        /// Set by SetData; OnClick reads its TriggerCallback.
        /// </summary>
        private DialogueData mContent;
        private ITriggerableElement mTriggerableElement;
        private IEnumerable<ConversationData.ConversationItem> mConversationList;
        private IUIContext mUiContext;

        #endregion // Private fields
        #region Anchors

        public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper _Anchor_TutorialChatBubble0 { get; private set; }

        public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper BubbleGroup1 { get; private set; }

        public Dalvevio.Unity.Interfaces.Wrapper.IAnchorWrapper Button2 { get; private set; }



        #endregion

        #region Panels

        public ITutorialChatBubblePanel TutorialChatBubblePanel { get; private set; }



        #endregion

        #region CreatedUI Methods

        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {

                yield return TutorialChatBubblePanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {

                yield return _Anchor_TutorialChatBubble0;

                yield return BubbleGroup1;

                yield return Button2;
            }
        }



        #endregion

        /// <summary>
        /// Convenience constructor that builds its own TutorialChatBubblePanelLogic (with a null
        /// argument) and delegates to the full constructor.
        /// </summary>
        public TutorialChatBubbleSceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot)
            : this(logicRoot, new TutorialChatBubblePanelLogic(null)) { }

        #region Constructor
        /// <summary>
        /// Collects the click binding so Dispose can release it together with the scene.
        /// </summary>
        private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

        public TutorialChatBubbleSceneLogic(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot, ITutorialChatBubblePanel tutorialchatbubblepanel)
            : base(logicRoot)
        {
            // Top-left anchor with a (110, -110) offset; it is the only anchor a panel is attached
            // to here.
            _Anchor_TutorialChatBubble0 = logicRoot.CreateAnchor("_Anchor_TutorialChatBubble0", UIAnchor.Side.TopLeft, new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(110, -110), null, 0f);

            TutorialChatBubblePanel = tutorialchatbubblepanel;
            logicRoot.AttachPanelToAnchor(TutorialChatBubblePanel, _Anchor_TutorialChatBubble0);
            // Keeps the panel's x and y after attaching but forces z to 0.
            TutorialChatBubblePanel.Position = new Vector3(TutorialChatBubblePanel.Position.x, TutorialChatBubblePanel.Position.y, 0);

            // BubbleGroup1 and Button2 are created and listed in Anchors, but no panel is attached
            // to them in this class.
            BubbleGroup1 = logicRoot.CreateAnchor("BubbleGroup1", UIAnchor.Side.Right, new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(150, -30), null, 0f);

            Button2 = logicRoot.CreateAnchor("Button2", UIAnchor.Side.Center, new UnityEngine.Vector2(0, 0), new UnityEngine.Vector2(0, 0), null, 0f);

            InitializeLogic();
        }
        /// <summary>
        /// Bindings are released before the base scene is disposed.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        private void InitializeLogic()
        {
        }



        #endregion

        #region IDynamicWindowScene implementation
        /// <summary>
        /// content must be a DialogueData. A null or differently typed object fails the "as" cast
        /// and throws InvalidOperationException, after mUiContext has already been assigned.
        /// </summary>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mContent = content as DialogueData;
            if (mContent == null)
                throw new InvalidOperationException("Content is null or invalid!");

            mTriggerableElement = triggerableElement;

            // The click is bound only for a positive callback id, so a button for a dialogue
            // without a trigger does nothing.
            if (mContent.TriggerCallback > 0)
                mBindings.Click(TutorialChatBubblePanel.Button, OnClick);

            // Button and gradient are mutually exclusive: TriggerCallback 3 shows the button and
            // hides the gradient, while 0 or a negative value does the reverse.
            TutorialChatBubblePanel.Button.Visible = mContent.TriggerCallback > 0;
            TutorialChatBubblePanel.Gradient.Visible = mContent.TriggerCallback <= 0;

            // Initialize runs after the optional Click registration so that the binding is
            // included.
            mBindings.Initialize();

            ShowDialog(mContent);
        }

        #endregion

        /// <summary>
        /// Clears the bubble by showing a DialogueData with empty SpokenText, then fires the
        /// trigger. The positive check means the ulong cast never wraps a negative number; for
        /// example, TriggerCallback 5 becomes Fire(5).
        /// </summary>
        private void OnClick()
        {
            ShowDialog(new DialogueData { SpokenText = string.Empty });

            if (mContent.TriggerCallback > 0)
                mTriggerableElement.Fire((ulong)mContent.TriggerCallback);
        }

        /// <summary>
        /// Passes the context stored by SetData; if SetData has not run, that context is still
        /// null.
        /// </summary>
        private void ShowDialog(DialogueData dialogData)
        {
            TutorialChatBubblePanel.SetData(dialogData, mUiContext);
        }
    }
}
