/*
 * Fills one chat entry row with a sender name, message text and avatar image. The constructor
 * connects the row's avatar texture and two labels to their asset paths. `SetData` then binds the
 * given values once: the name is colored by whether the message is the player's own, in the friend
 * or foe color from the UI configuration. Disposing the row releases those bindings before the
 * base cleanup runs.
 */
namespace RENSAREN.Client.UserInterface.ChatEntryPanel
{
   using Dalvevio.Unity;
   using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
   using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
   using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
   using Dalvevio.Unity.NGUI.DataBinding;
   using Interfaces.Configuration;
   using Interfaces.UserInterface;
   using UnityEngine;
   using Utilities;
   using Element=Utilities.Element;
   using Interfaces.UserInterface.ChatEntryPanel;

   public class ChatEntryPanelLogic : AParsedUserInterfaceBase, IChatEntryPanel
   {
      #region Elements

      public ILogicPanel ChatEntryPanel { get; private set; }
      public ILogicSimpleTexture AvatarIcon { get; private set; }
      public ILogicLabel Message { get; private set; }
      public ILogicLabel Name { get; private set; }

      #endregion

      #region Variables

      private readonly BindingRepository mBindings = new BindingRepository ();

      #endregion

      #region Constructors and initialization

      public ChatEntryPanelLogic ( AssetBundle source )
         : base ( "UserInterface/MetaUI/Panels/ChatEntryPanel", source )
      {
         CreateLogicInstances ();
      }

      /// <summary>
      /// Each element is added both to `LogicElementList` and as a child of the root panel, and all
      /// of them sit under the row's offset group.
      /// </summary>
      private void CreateLogicInstances ()
      {
         LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
         ChatEntryPanel = new LogicPanel(null, "/ChatEntryPanel/ChatEntryPanel");
         Panel = ChatEntryPanel;

         AvatarIcon = new LogicSimpleTexture( ChatEntryPanel , "/ChatEntryPanel/OffsetGroup/AvatarGroup/AvatarIcon" );
         LogicElementList.Add( AvatarIcon );
         ChatEntryPanel.Children.Add( AvatarIcon );

         Message = new LogicLabel( ChatEntryPanel , "/ChatEntryPanel/OffsetGroup/Message" );
         LogicElementList.Add( Message );
         ChatEntryPanel.Children.Add( Message );

         Name = new LogicLabel( ChatEntryPanel , "/ChatEntryPanel/OffsetGroup/Name" );
         LogicElementList.Add( Name );
         ChatEntryPanel.Children.Add( Name );
      }

      public override void Dispose ()
      {
         mBindings.Dispose();
         base.Dispose ();
      }

      protected override void InitializeLogicClass ()
      {
      }
      #endregion

      #region Public methods

      /// <summary>
      /// All four values are fixed at call time with `BindOnce`, so they do not track later
      /// changes. Calling again on the same instance adds more bindings to the same repository.
      /// </summary>
      public void SetData ( string name, string message, string avatarImage, bool isOwnMessage, IUIContext uiContext)
      {
         IUiConfiguration configuration = uiContext.Config;

         mBindings.BindOnce ( name , Element.Text(Name));
         // `isOwnMessage` true picks `FriendColor`, and false picks `FoeColor`.
         mBindings.BindColorOnce ( isOwnMessage , Element.Color(Name) , configuration.FriendColor.ToUnity() , configuration.FoeColor.ToUnity() );
         mBindings.BindOnce ( message , Element.Text( Message ) );
         mBindings.BindOnce( avatarImage , Utilities.Image.Texture( AvatarIcon ) );

         // None of the bindings above apply until this call.
         mBindings.Initialize();
      }

      #endregion
   }
}
