/*
 * Builds the logic side of a panel that holds one scrollbar and two tweeners, and links the
 * tweeners to show and hide animations. The constructor passes a resource path and the asset
 * bundle to the base class, then builds the element tree. SetData must run before any animation
 * exists. Dispose still works if SetData never ran.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollChatScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.ScrollChatScrollBarPanel
{
  public class ScrollChatScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollChatScrollBarPanel
  {
    #region Members
    /// <summary>
    /// Stays null until SetData creates it, which is why Dispose checks it before disposing.
    /// </summary>
    private AnimationRepository mAnimations;
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel ScrollChatScrollBarPanel { get; private set; }
    public ILogicScrollbar ScrollBar { get; private set; }
    public ILogicTweener IntroTween { get; private set; }
    public ILogicTweener OutroTween { get; private set; }
    #endregion

    #region Constructor
    public ScrollChatScrollBarPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/ScrollChatScrollBarPanel", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      // A null parent makes this panel the root of the tree. Assigning it to Panel gives the base
      // class the same object.
      ScrollChatScrollBarPanel = new LogicPanel(null, "/ScrollChatScrollBarPanel/ScrollChatScrollBarPanel");
      Panel = ScrollChatScrollBarPanel;
      // Each child gets the panel as parent and a path under the panel's root, and is added both
      // to LogicElementList and to the panel's Children.
      ScrollBar = new LogicScrollbar(ScrollChatScrollBarPanel, "/ScrollChatScrollBarPanel/ScrollBar");
      LogicElementList.Add(ScrollBar);
      ScrollChatScrollBarPanel.Children.Add(ScrollBar);
      IntroTween = new LogicTweener(ScrollChatScrollBarPanel, "/ScrollChatScrollBarPanel/IntroTween");
      LogicElementList.Add(IntroTween);
      ScrollChatScrollBarPanel.Children.Add(IntroTween);
      OutroTween = new LogicTweener(ScrollChatScrollBarPanel, "/ScrollChatScrollBarPanel/OutroTween");
      LogicElementList.Add(OutroTween);
      ScrollChatScrollBarPanel.Children.Add(OutroTween);
    }
    #endregion

    #region AUserInterface Methods
    /// <summary>
    /// Releases resources in reverse order of setup: the animations first, and only if SetData
    /// created them, then the bindings, then the base class.
    /// </summary>
    public override void Dispose()
    {
      if (mAnimations != null)
        mAnimations.Dispose();

      mBindings.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// Nothing needs setting up here, unlike a panel that has draggable content.
    /// </summary>
    protected override void InitializeLogicClass()
    {
    }
    #endregion

    #region IScrollChatScrollBarPanel Implementation
    public void SetData(IUIContext uiContext)
    {
      // The repository is driven by the context's update dispatcher. The tweens are bound as this
      // panel's basic show/hide pair, then the bindings are initialized before the animations.
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
      mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
      mBindings.Initialize();
      mAnimations.Initialize();
    }
    #endregion
  }
}
