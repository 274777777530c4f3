/*
 * Drives the chat bar: a button that shows the latest chat message as colored text and opens or
 * closes the chat scene when clicked. The constructor builds the logic elements and
 * `InitializeLogicClass` records the icon's starting color. After that, `SetData` or
 * `SetLevelUpData` sets up the bindings and animations. Incoming messages rewrite the button text
 * and turn the icon white. Closing the chat restores the recorded color, so white marks messages
 * received while the chat was closed.
 */
namespace RENSAREN.Client.UserInterface.ChatBarPanel
{
   using System;
   using System.Linq;
   using Animations;
   using Dalvevio.Unity;
   using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
   using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
   using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
   using Dalvevio.Unity.NGUI.DataBinding;
   using Interfaces.UserInterface.ChatBarPanel;
   using Interfaces.UserInterface.ChatScene;
   using Interfaces.UserInterface;
   using Interfaces.UserInterface.LevelUpTitlePanel;
   using Interfaces.ViewModels.MetaUI;
   using ServerClientCommons.Interfaces.Definitions;
   using UnityEngine;
   using Utilities;
   using Element=Utilities.Element;
   using Logger=RENSAREN.Core.Compability.Logging.Logger;


   public class ChatBarPanelLogic : AParsedUserInterfaceBase, IChatBarPanel
   {
      #region Elements
      public ILogicPanel ChatBarPanel { get; private set; }
      public ILogicTweener IntroTween { get; private set; }
      public ILogicTweener OutroTween { get; private set; }
      public ILogicButton Button { get; private set; }
      public ILogicSprite ChatIcon { get; private set; }
      public ILogicGameObject CrankSmashEffect {get; private set; }

      #endregion
      #region Variables

      /// <summary>
      /// Created only in `SetData` or `SetLevelUpData`, so it stays null until one of them runs.
      /// </summary>
      private AnimationRepository mAnimations;
      private IChatScene mChatScene;
      private Color mChatIconColor;
      private IUIContext mUiContext;
      private readonly BindingRepository mBindings = new BindingRepository();
      /// <summary>
      /// Seconds that must pass after one special-message effect before another can fire.
      /// </summary>
      private float mSpecialMessageCooldown = 10f;
      /// <summary>
      /// Starts at minus the cooldown so the first check passes. At `Time.time` 0, `0 &lt; -10 +
      /// 10` is false.
      /// </summary>
      private float mLastSpecialMessageEffect = -10f;

      #endregion
      #region Constructors and initialization

      public ChatBarPanelLogic ( AssetBundle source )
         : base ( "UserInterface/MetaUI/Panels/ChatBarPanel", source )
      {
         CreateLogicInstances ();
      }

      /// <summary>
      /// Registers each element both in `LogicElementList` and as a child of the root panel.
      /// `ChatIcon`'s path lies under the button, but its logic parent is still the root panel.
      /// </summary>
      private void CreateLogicInstances ()
      {
         LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
         ChatBarPanel = new LogicPanel(null, "/ChatBarPanel/ChatBarPanel");
         Panel = ChatBarPanel;
         
         IntroTween = new LogicTweener( ChatBarPanel , "/ChatBarPanel/IntroTween" );
         LogicElementList.Add( IntroTween );
         ChatBarPanel.Children.Add( IntroTween );

         OutroTween = new LogicTweener( ChatBarPanel , "/ChatBarPanel/OutroTween" );
         LogicElementList.Add( OutroTween );
         ChatBarPanel.Children.Add( OutroTween );

         Button = new LogicButton( ChatBarPanel , "/ChatBarPanel/Button" );
         LogicElementList.Add( Button );
         ChatBarPanel.Children.Add( Button );

         ChatIcon = new LogicSprite( ChatBarPanel , "/ChatBarPanel/Button/ChatIcon" );
         LogicElementList.Add( ChatIcon );
         ChatBarPanel.Children.Add( ChatIcon );

         CrankSmashEffect = new LogicGameObject ( ChatBarPanel, "/ChatBarPanel/CrankSmashEffect");
         LogicElementList.Add(CrankSmashEffect);
         ChatBarPanel.Children.Add(CrankSmashEffect);
      }

      protected override void InitializeLogicClass ()
      {
         // Saves the icon's starting color so `OnToggleChat` can put it back after new messages
         // turn it white.
         mChatIconColor = ChatIcon.Color;
         Button.Text = string.Empty;
      }

      public override void Dispose ()
      {
         // Null-checked because `mAnimations` exists only after `SetData` or `SetLevelUpData`.
         // `mBindings` is created with the field, so it needs no check.
         if( mAnimations != null ) mAnimations.Dispose();
         mBindings.Dispose();
         base.Dispose ();
      }
      #endregion

      #region Public methods
      /// <summary>
      /// Stores the scene and context that later handlers read. `mUiContext` must be set before any
      /// message arrives, because `NewMessageIncoming` reads its colors.
      /// </summary>
      public void SetData ( IChatScene chatScene, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext )
      {
         mUiContext = uiContext;
         mChatScene = chatScene;
         mAnimations = new AnimationRepository( uiContext.UpdateDispatcher );
         mBindings.BindHierarchicalNotNull( chatChannelViewModel , OnChatChannelChanged );
         mAnimations.BindBasicShowHideAnimation( IntroTween,OutroTween , this);
         mBindings.Click( Button, OnToggleChat );

         // The lambda inverts the flag, so the button is disabled while the scroll chat panel is
         // animating its show or hide.
         mBindings.Bind(chatScene.ScrollChatPanel.IsShowHideAnimating, Element.Enabled(Button), b => !b);
         mBindings.BindHierarchicalNotNull(chatChannelViewModel, OnChatChannelChanged);

         // Bindings and animations take effect only after these `Initialize` calls, so
         // registration has to come first.
         mBindings.Initialize();
         mAnimations.Initialize();
      }

      /// <summary>
      /// Builds a fresh animation repository on the given dispatcher and disables the button. It
      /// then chains three steps: hiding this panel, waiting for the level-up panel to be hidden,
      /// then calling `HideFinished`.
      /// </summary>
      public void SetLevelUpData(ILevelUpTitlePanel panel, RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher) 
      {
         mAnimations = new AnimationRepository( updateDispatcher );
         Button.IsEnabled = false;

         mAnimations.OnHide(this)
            .WaitForHidden(panel)
            .Do(HideFinished);

         mBindings.Initialize();
         mAnimations.Initialize ();
      }
      #endregion

      #region Logic
      /// <summary>
      /// Runs for each non-null channel value. Every message added to the channel later updates the
      /// button text and whitens the icon.
      /// </summary>
      private void OnChatChannelChanged(IChatChannelViewModel channel, BindingRepository bindings)
      {
         bindings.ItemAdded(channel.Messages, NewMessageIncoming);
         bindings.ItemAdded(channel.Messages, m => ChatIcon.Color = Color.white);

         // Reversing and taking the first item picks the newest existing message, so the bar shows
         // it right away instead of waiting for the next one.
         if (channel.Messages.Any())
            NewMessageIncoming(channel.Messages.Reverse().First());
      }

      private void NewMessageIncoming(ChatMessage message)
      {
         // Own messages use the friend color and others the foe color. The colon and the text both
         // use the disabled-button color, giving a line like "Name: hello".
         string nameColor = message.IsOwnMessage ? mUiContext.Config.FriendColor.ToNGUI() : mUiContext.Config.FoeColor.ToNGUI();
         string messageColor = mUiContext.Config.ButtonDisabledColor.ToNGUI();

         Button.Text = string.Format("{0}{1} {2}", message.DisplayName.SetNGUIColor(nameColor), ":".SetNGUIColor(messageColor), message.Text.SetNGUIColor(messageColor));
      }
      
      private void IdentifySpecialMessages(string messageText)
      {
         Logger.Info("IdentifySpecialMessages | Time: {0}", Time.time);
         // Returns early while within the cooldown. With the last effect at 20 and a cooldown of
         // 10, calls before time 30 do nothing.
         if (Time.time < mLastSpecialMessageEffect + mSpecialMessageCooldown)
            return;

         // Matches the phrase anywhere in the text, case-sensitively.
         if (messageText.Contains("Crank Smash"))
            DoCrankSmash();
      }

      private void DoCrankSmash()
      {
         Logger.Info("DoCrankSmash | Time: {0}", Time.time);
         // Records the trigger time that `IdentifySpecialMessages` compares against.
         mLastSpecialMessageEffect = Time.time;
         CrankSmashEffect.Visible = true;
      }

      private void OnToggleChat()
      {
         // Chooses the action from the scroll chat panel's current visibility, so each click flips
         // the state.
         bool show = !mChatScene.ScrollChatPanel.Visible;
         if (show)
            mChatScene.Show();
         else
         {
            // Resets the unread marking only when the chat is closed.
            ChatIcon.Color = mChatIconColor;
            mChatScene.Hide();
         }
      }
      #endregion
   }
}
