/*
 * Builds the logic side of the scrollbar panel that goes with the license text panel: one
 * scrollbar plus intro and outro tweeners. The constructor gives the base class its resource path
 * and asset bundle, then creates the root panel and its three children. SetData prepares the
 * show/hide animation from the UI context and has to be called before the panel can animate.
 * Dispose handles the case where SetData was never called.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollEulaScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.ScrollEulaScrollBarPanel
{
  public class ScrollEulaScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollEulaScrollBarPanel
  {
    #region Members
    /// <summary>
    /// Null until SetData runs, and Dispose checks for that.
    /// </summary>
    private AnimationRepository mAnimations;
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel ScrollEulaScrollBarPanel { get; private set; }
    public ILogicScrollbar ScrollBar { get; private set; }
    public ILogicTweener IntroTween { get; private set; }
    public ILogicTweener OutroTween { get; private set; }
    #endregion

    #region Constructor
    public ScrollEulaScrollBarPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/ScrollEulaScrollBarPanel", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      // The root panel has no parent and is also exposed through Panel, so the base class works on
      // the same object.
      ScrollEulaScrollBarPanel = new LogicPanel(null, "/ScrollEulaScrollBarPanel/ScrollEulaScrollBarPanel");
      Panel = ScrollEulaScrollBarPanel;
      // Each element is listed in LogicElementList and also attached to the root's Children, with
      // a path under the root's name.
      ScrollBar = new LogicScrollbar(ScrollEulaScrollBarPanel, "/ScrollEulaScrollBarPanel/ScrollBar");
      LogicElementList.Add(ScrollBar);
      ScrollEulaScrollBarPanel.Children.Add(ScrollBar);
      IntroTween = new LogicTweener(ScrollEulaScrollBarPanel, "/ScrollEulaScrollBarPanel/IntroTween");
      LogicElementList.Add(IntroTween);
      ScrollEulaScrollBarPanel.Children.Add(IntroTween);
      OutroTween = new LogicTweener(ScrollEulaScrollBarPanel, "/ScrollEulaScrollBarPanel/OutroTween");
      LogicElementList.Add(OutroTween);
      ScrollEulaScrollBarPanel.Children.Add(OutroTween);
    }
    #endregion

    #region AUserInterface Methods
    /// <summary>
    /// Animations are disposed only when SetData created them, then the bindings, and the base
    /// class last.
    /// </summary>
    public override void Dispose()
    {
      if (mAnimations != null)
        mAnimations.Dispose();

      mBindings.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// Left empty because this panel needs no draggable content.
    /// </summary>
    protected override void InitializeLogicClass()
    {
    }
    #endregion

    #region IScrollEulaScrollBarPanel Implementation
    public void SetData(IUIContext uiContext)
    {
      // Uses the context's update dispatcher to drive the tweens. It binds them as the panel's
      // show/hide pair, then initializes the bindings before the animations.
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
      mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
      mBindings.Initialize();
      mAnimations.Initialize();
    }
    #endregion
  }
}
