/*
 * Drives the right-hand tutorial chat bubble: it binds the panel's label, button, gradient, two
 * fade tweens and portrait icon to prefab paths, then shows or hides the bubble from dialogue
 * data. Each SetData call first tears down the previous animations and bindings and puts back any
 * saved time scale, then builds a fresh animation sequence. Empty spoken text fades the bubble
 * out. Otherwise the game may be paused, the text is localized and the bubble fades in.
 */
namespace RENSAREN.Client.UserInterface.TutorialChatBubbleRightPanel
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
    using Dalvevio.Unity.LocalizationManagment;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubbleRightPanel;
    using RENSAREN.Client.UserInterface.Animations;
    using RENSAREN.Client.UserInterface.Utilities;
    using RENSAREN.Core.Compability.Utilities;
    using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
    using System.Collections.Generic;
    using UnityEngine;
    
    
    public class TutorialChatBubbleRightPanelLogic : AParsedUserInterfaceBase, ITutorialChatBubbleRightPanel
    {
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings = new BindingRepository();
        private float mOldTimescale;
        
        public ILogicPanel TutorialChatBubbleRightPanel { get; private set; }
        public ILogicLabel Text { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSprite Gradient { get; private set; }
        public ILogicTweener AlphaFadeInTween { get; private set; }
        public ILogicTweener AlphaFadeOutTween { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }

        public TutorialChatBubbleRightPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TutorialChatBubbleRightPanel", source)
        {
            this.CreateLogicInstances();
        }

        /// <summary>
        /// Each element is added both to LogicElementList and to the root panel's Children, and
        /// each is created with that panel as parent, so the base class and the panel hierarchy see
        /// the same six elements.
        /// </summary>
        private void CreateLogicInstances()
        {
            this.LogicElementList = new List<ILogicElement>();
            this.TutorialChatBubbleRightPanel = new LogicPanel(null, "/TutorialChatBubbleRightPanel/TutorialChatBubbleRightPanel");
            // The base class's Panel is pointed at the root panel, so base logic acts on this
            // bubble.
            this.Panel = this.TutorialChatBubbleRightPanel;
            
            this.Text = new LogicLabel(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/BubbleGroup/ContentGroup/Text");
            this.LogicElementList.Add(this.Text);
            this.TutorialChatBubbleRightPanel.Children.Add(this.Text);
            this.Button = new LogicButton(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/Button");
            this.LogicElementList.Add(this.Button);
            this.TutorialChatBubbleRightPanel.Children.Add(this.Button);
            this.Gradient = new LogicSprite(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/Gradient");
            this.LogicElementList.Add(this.Gradient);
            this.TutorialChatBubbleRightPanel.Children.Add(this.Gradient);
            this.AlphaFadeInTween = new LogicTweener(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/AlphaFadeInTween");
            this.LogicElementList.Add(this.AlphaFadeInTween);
            this.TutorialChatBubbleRightPanel.Children.Add(this.AlphaFadeInTween);
            this.AlphaFadeOutTween = new LogicTweener(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/AlphaFadeOutTween");
            this.LogicElementList.Add(this.AlphaFadeOutTween);
            this.TutorialChatBubbleRightPanel.Children.Add(this.AlphaFadeOutTween);
            this.Icon = new LogicSimpleTexture(this.TutorialChatBubbleRightPanel, "/TutorialChatBubbleRightPanel/PortraitGroup/ContentGroup/Icon");
            this.LogicElementList.Add(this.Icon);
            this.TutorialChatBubbleRightPanel.Children.Add(this.Icon);
        }

        /// <summary>
        /// Restores the saved time scale before the base teardown, so disposing a bubble that
        /// paused the game lets time run again.
        /// </summary>
        public override void Dispose()
        {
            this.DisposeBindings();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Every call starts from a clean state: the old sequence is disposed and a new
        /// AnimationRepository is built on the context's update dispatcher. For example, a first
        /// call with PauseGame saves a time scale of 1 and sets 0; a later call with empty text
        /// restores 1 in DisposeBindings and then fades out.
        /// </summary>
        public void SetData(DialogueData dialogData, IUIContext uiContext)
        {
            this.DisposeBindings();
            this.mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            
            // Empty spoken text means hide: the fade-out tween runs at once, and the time scale is
            // neither saved nor changed.
            if (string.IsNullOrEmpty(dialogData.SpokenText))
            {
                this.mAnimations.TriggerImmediate().Tween(this.AlphaFadeOutTween);
            }
            else
            {
                // The current time scale is saved before any pause, so DisposeBindings can put it
                // back later.
                this.mOldTimescale = Time.timeScale;
                if (dialogData.PauseGame) Time.timeScale = 0.0f;
                // The mobile text is used only on a mobile platform and only when it holds more
                // than whitespace. In every other case the standard spoken text is shown.
                var spokenText = !ClientRuntimePlatform.Instance.IsMobile || RENSAREN.Core.Compability.Utilities.StringExtensions.IsNullOrWhitespace(dialogData.SpokenTextMobile) ? dialogData.SpokenText : dialogData.SpokenTextMobile;
                // Speaker name and spoken text are each translated, then filled into the localized
                // bubble template. The icon is set before the fade-in tween runs.
                this.mAnimations.TriggerImmediate()
                .Do(() => this.Text.Text = LocalizationManager.Instance.TranslateText("TutorialChatBubble_Content", LocalizationManager.Instance.TranslateText(dialogData.SpeakerName), LocalizationManager.Instance.TranslateText(spokenText)))
                .Do(() => Image.Texture(this.Icon).Invoke(dialogData.IconSpeaker))
                .Tween(this.AlphaFadeInTween);
            }

            // Bindings and animations are initialized only after the sequence is fully built.
            this.mBindings.Initialize();
            this.mAnimations.Initialize();
        }
        
        private void DisposeBindings()
        {
            // A saved value of 0 (the start value, or a value saved while already paused) is not
            // restored, so the time scale stays as it is. The saved value is not cleared, so every
            // later call applies it again.
            if (this.mOldTimescale > 0.0f) Time.timeScale = this.mOldTimescale;
            if (this.mAnimations != null) this.mAnimations.Dispose();
            this.mBindings.Dispose();
        }
    }
}
