/*
 * Drives a tutorial dialogue bubble built from a text label, a button, a gradient sprite, fade-in
 * and fade-out tweens and an icon, all children of one panel. Each SetData call first tears down
 * the previous call's state, then queues a new animation chain. Empty spoken text fades the bubble
 * out. Otherwise the bubble fills the text and icon, fades in and may freeze game time. Dispose
 * repeats the same teardown, so the saved time scale is restored even if no further SetData
 * follows.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialChatBubblePanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialChatBubblePanel
{
	public class TutorialChatBubblePanelLogic : AParsedUserInterfaceBase, ITutorialChatBubblePanel
	{
		private AnimationRepository mAnimations;
		/// <summary>
		/// Time.timeScale captured when text is shown. It stays 0 until the first non-empty
		/// dialogue, so nothing is restored before then.
		/// </summary>
		private float mOldTimescale;
		public ILogicPanel TutorialChatBubblePanel { get; private set; }
		public ILogicLabel Text { get; private set; }
		public ILogicButton Button { get; private set; }
		public ILogicSprite Gradient { get; private set; }
		public ILogicTweener AlphaFadeInTween { get; private set; }
		public ILogicTweener AlphaFadeOutTween { get; private set; }
		public ILogicSimpleTexture Icon { get; private set; }

		/// <summary>
		/// Created once and reused; each SetData disposes it and then initializes it again.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		public TutorialChatBubblePanelLogic(UnityEngine.AssetBundle source)
			: base("UserInterface/MetaUI/Panels/TutorialChatBubblePanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances() 
		{
		    LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            this.TutorialChatBubblePanel = new LogicPanel(null, "/TutorialChatBubblePanel/TutorialChatBubblePanel");

      		Panel = TutorialChatBubblePanel;
            {

                // Every element is both added to LogicElementList and attached as a child of the
                // panel.
                Text = new LogicLabel(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/BubbleGroup/ContentGroup/Text");
                LogicElementList.Add(Text);
                this.TutorialChatBubblePanel.Children.Add(Text);
                Button = new LogicButton(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/Button");
                LogicElementList.Add(Button);
                this.TutorialChatBubblePanel.Children.Add(Button);
                Gradient = new LogicSprite(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/Gradient");
                LogicElementList.Add(Gradient);
                this.TutorialChatBubblePanel.Children.Add(Gradient);
                AlphaFadeInTween = new LogicTweener(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/AlphaFadeInTween");
                LogicElementList.Add(AlphaFadeInTween);
                this.TutorialChatBubblePanel.Children.Add(AlphaFadeInTween);
                AlphaFadeOutTween = new LogicTweener(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/AlphaFadeOutTween");
                LogicElementList.Add(AlphaFadeOutTween);
                this.TutorialChatBubblePanel.Children.Add(AlphaFadeOutTween);
                Icon = new LogicSimpleTexture(this.TutorialChatBubblePanel, "/TutorialChatBubblePanel/PortraitGroup/ContentGroup/Icon");
                LogicElementList.Add(Icon);
                this.TutorialChatBubblePanel.Children.Add(Icon);
            }
		}

		/// <summary>
		/// Time scale and animations are dealt with before the base disposal runs.
		/// </summary>
		public override void Dispose()
		{
			DisposeBindings();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{}

		public void SetData(DialogueData dialogData, IUIContext uiContext)
		{
			// Restores the time scale saved by an earlier call and disposes its animations, so
			// repeated calls do not stack chains.
			DisposeBindings();
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// Null or empty spoken text hides the bubble by playing only the fade-out tween.
			if (string.IsNullOrEmpty(dialogData.SpokenText))
			{
				mAnimations.TriggerImmediate()
					.Tween(AlphaFadeOutTween)
					;
			}
			else
			{
				// The scale is saved even without a pause. For example, with PauseGame true the
				// scale 1 is saved and set to 0, and the next DisposeBindings puts it back to 1.
				mOldTimescale = Time.timeScale;
				if (dialogData.PauseGame) Time.timeScale = 0;

				// On mobile, a non-blank SpokenTextMobile replaces SpokenText; a blank one falls
				// back to SpokenText.
				var spokenText = ClientRuntimePlatform.Instance.IsMobile && !dialogData.SpokenTextMobile.IsNullOrWhitespace() 
					? dialogData.SpokenTextMobile 
					: dialogData.SpokenText;

				// The label is formatted from the translated "TutorialChatBubble_Content" entry,
				// with the translated speaker name and spoken text as arguments. The icon is then
				// set and the fade-in tween plays.
				mAnimations.TriggerImmediate()
					.Do(() => Text.Text = LocalizationManager.Instance.TranslateText("TutorialChatBubble_Content", LocalizationManager.Instance.TranslateText(dialogData.SpeakerName), LocalizationManager.Instance.TranslateText(spokenText)))
					.Do(() => Image.Texture(Icon).Invoke(dialogData.IconSpeaker))
					.Tween(AlphaFadeInTween)
					;
			}

			// Both repositories are initialized only after the chain has been configured in either
			// branch.
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		private void DisposeBindings()
		{
			// A saved value of 0 is skipped: either nothing was saved yet, or time was already
			// paused when it was captured.
			if (mOldTimescale > 0) Time.timeScale = mOldTimescale;
			if (mAnimations != null) mAnimations.Dispose();
			mBindings.Dispose();
		}
	}
}
