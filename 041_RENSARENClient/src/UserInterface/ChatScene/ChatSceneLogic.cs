/*
 * Builds a chat scene from five panels placed on four screen anchors and connects them to one chat
 * channel view model and UI context. The constructors chain: the data constructor first runs the
 * logicRoot-only constructor, which creates default panel logic objects and passes them to the
 * panel constructor; that one creates the anchors, attaches the panels and subscribes to Hidden.
 * The data constructor then gives each panel its data, handing the scroll bar and draggable panel
 * of one panel to another. Panels and Anchors expose these objects in a fixed order, and Dispose
 * unsubscribes from Hidden before releasing the bindings.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ChatScene;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.UserInterface;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.UserInterface.ChatScene;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenChatPanel;
using RENSAREN.Client.UserInterface.BlackScreenChatPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.ChatBackgroundDraggerPanel;
using RENSAREN.Client.Interfaces.UserInterface.ChatWindowPanel;
using RENSAREN.Client.UserInterface.ChatWindowPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollChatPanel;
using RENSAREN.Client.UserInterface.ScrollChatPanel;
using RENSAREN.Client.Interfaces.UserInterface.ScrollChatScrollBarPanel;
using RENSAREN.Client.UserInterface.ScrollChatScrollBarPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ChatScene
{
  public class ChatSceneLogic : ABaseUserInterfaceScene, IChatScene
  {
    /// <summary>
    /// Initialized only by the data constructor and disposed in Dispose.
    /// </summary>
    readonly BindingRepository mBindings = new BindingRepository();

    /// <summary>
    /// Set only by the data constructor; the other two constructors leave it null.
    /// </summary>
    readonly IUIContext mUiContext;
    /// <summary>
    /// Disposed and cleared by OnAllPanelsHidden.
    /// </summary>
    IUserHistoryEntry mUserInputAction;
    
    /// <summary>
    /// Builds each panel logic object with a null argument and passes them to the panel
    /// constructor.
    /// </summary>
    public ChatSceneLogic( ILogicRoot logicRoot )
      : this( 
        logicRoot, 
        new BlackScreenChatPanelLogic( null ),
        new ChatBackgroundDraggerPanelLogic( null ),
        new ChatWindowPanelLogic( null ),
        new ScrollChatPanelLogic( null ),
        new ScrollChatScrollBarPanelLogic( null )
      )
    {}

    /// <summary>
    /// For each anchor, the panels are assigned, attached and then given a z of 0. InitializeLogic
    /// runs last, so Hidden is subscribed only after every panel is attached.
    /// </summary>
    public ChatSceneLogic( ILogicRoot logicRoot, IBlackScreenChatPanel blackscreenchatpanel, IChatBackgroundDraggerPanel chatbackgrounddraggerpanel, IChatWindowPanel chatwindowpanel, IScrollChatPanel scrollchatpanel, IScrollChatScrollBarPanel scrollchatscrollbarpanel )
      : base( logicRoot )
    {
      
      // Bottom anchor with offset (0, 52); the chat window anchor uses the same side and height
      // but sits 53 units further left.
      _Anchor_BlackScreenChat0 = logicRoot.CreateAnchor( "_Anchor_BlackScreenChat0", UIAnchor.Side.Bottom, new Vector2( 0, 0 ), new Vector2( 0, 52 ), null, 0 );
      BlackScreenChatPanel = blackscreenchatpanel;
      logicRoot.AttachPanelToAnchor( BlackScreenChatPanel, _Anchor_BlackScreenChat0 );
      // x and y are read back after attaching, so only z changes and the panel keeps its attached
      // position.
      BlackScreenChatPanel.Position = new Vector3( BlackScreenChatPanel.Position.x, BlackScreenChatPanel.Position.y, 0 );
      
      Anchor_ChatWindow1 = logicRoot.CreateAnchor( "Anchor_ChatWindow1", UIAnchor.Side.Bottom, new Vector2( 0, 0 ), new Vector2( -53, 52 ), null, 0 );
      ChatBackgroundDraggerPanel = chatbackgrounddraggerpanel;
      logicRoot.AttachPanelToAnchor( ChatBackgroundDraggerPanel, Anchor_ChatWindow1 );
      ChatBackgroundDraggerPanel.Position = new Vector3( ChatBackgroundDraggerPanel.Position.x, ChatBackgroundDraggerPanel.Position.y, 0 );
      // Shares Anchor_ChatWindow1 with the dragger panel, which is attached first.
      ChatWindowPanel = chatwindowpanel;
      logicRoot.AttachPanelToAnchor( ChatWindowPanel, Anchor_ChatWindow1 );
      ChatWindowPanel.Position = new Vector3( ChatWindowPanel.Position.x, ChatWindowPanel.Position.y, 0 );
      
      // Both scroll anchors use the top side, unlike the two bottom anchors above.
      Anchor_ScrollChat2 = logicRoot.CreateAnchor( "Anchor_ScrollChat2", UIAnchor.Side.Top, new Vector2( 0, 0 ), new Vector2( -363, -60 ), null, 0 );
      ScrollChatPanel = scrollchatpanel;
      logicRoot.AttachPanelToAnchor( ScrollChatPanel, Anchor_ScrollChat2 );
      ScrollChatPanel.Position = new Vector3( ScrollChatPanel.Position.x, ScrollChatPanel.Position.y, 0 );
      
      Anchor_ScrollChatScrollBar3 = logicRoot.CreateAnchor( "Anchor_ScrollChatScrollBar3", UIAnchor.Side.Top, new Vector2( 0, 0 ), new Vector2( 253, -90 ), null, 0 );
      ScrollChatScrollBarPanel = scrollchatscrollbarpanel;
      logicRoot.AttachPanelToAnchor( ScrollChatScrollBarPanel, Anchor_ScrollChatScrollBar3 );
      ScrollChatScrollBarPanel.Position = new Vector3( ScrollChatScrollBarPanel.Position.x, ScrollChatScrollBarPanel.Position.y, 0 );
      
      InitializeLogic();
    }
    
    public IAnchorWrapper _Anchor_BlackScreenChat0 { get; private set; }
    public IAnchorWrapper Anchor_ChatWindow1 { get; private set; }
    public IAnchorWrapper Anchor_ScrollChat2 { get; private set; }
    public IAnchorWrapper Anchor_ScrollChatScrollBar3 { get; private set; }
    
    public IBlackScreenChatPanel BlackScreenChatPanel { get; private set; }
    public IChatBackgroundDraggerPanel ChatBackgroundDraggerPanel { get; private set; }
    public IChatWindowPanel ChatWindowPanel { get; private set; }
    public IScrollChatPanel ScrollChatPanel { get; private set; }
    public IScrollChatScrollBarPanel ScrollChatScrollBarPanel { get; private set; }
    
    /// <summary>
    /// Yields the current property values on each enumeration, in construction order.
    /// </summary>
    public override IEnumerable<IUserInterfaceBase> Panels
    {
      get
      {
        yield return BlackScreenChatPanel;
        yield return ChatBackgroundDraggerPanel;
        yield return ChatWindowPanel;
        yield return ScrollChatPanel;
        yield return ScrollChatScrollBarPanel;
      }
    }
   
    public override IEnumerable<IAnchorWrapper> Anchors
    {
      get
      {
        yield return _Anchor_BlackScreenChat0;
        yield return Anchor_ChatWindow1;
        yield return Anchor_ScrollChat2;
        yield return Anchor_ScrollChatScrollBar3;
      }
    }
    
    /// <summary>
    /// Chains to the logicRoot-only constructor, so the panels here are always the default logic
    /// objects. ScrollChatScrollBarPanel.ScrollBar and ScrollChatPanel.DraggablePanel are read
    /// before those panels receive their own SetData calls.
    /// </summary>
    public ChatSceneLogic( ILogicRoot logicRoot, Action onSendError, IObservableValue<IChatChannelViewModel> chatChannelViewModel, IUIContext uiContext)
      : this( logicRoot )
    {
      mUiContext    = uiContext;

      ChatWindowPanel.SetData(onSendError, chatChannelViewModel, uiContext);
      ScrollChatPanel.SetData(ScrollChatScrollBarPanel.ScrollBar, chatChannelViewModel, uiContext);
      ChatBackgroundDraggerPanel.SetData(ScrollChatPanel.DraggablePanel, uiContext);
      ScrollChatScrollBarPanel.SetData(uiContext);

      // Runs only after every panel has received its data.
      mBindings.Initialize();
    }

    /// <summary>
    /// Unsubscribing first stops OnAllPanelsHidden from running while the bindings and base are
    /// being torn down.
    /// </summary>
    public override void Dispose()
    {
      Hidden -= OnAllPanelsHidden;

      mBindings.Dispose();

      base.Dispose();
    }
    
    void InitializeLogic()
    {
      Hidden += OnAllPanelsHidden;
    }
    
    /// <summary>
    /// Setting the field to null after disposal means a later Hidden event finds nothing to
    /// dispose.
    /// </summary>
    void OnAllPanelsHidden()
    {
      if( mUserInputAction != null )
      {
        mUserInputAction.Dispose();
        mUserInputAction = null;
      }
    }
  }
}
