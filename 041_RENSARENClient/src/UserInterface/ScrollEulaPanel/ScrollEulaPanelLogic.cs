/*
 * Drives a panel that shows license text in a draggable label and enables an accept button once
 * that text has loaded. The constructor builds the panel with its label and two tweeners, and
 * InitializeLogicClass sets up dragging around the label. SetData receives the window data, an
 * external scrollbar, the accept button and the UI context. It attaches the scrollbar, starts
 * loading the chosen text from streaming assets and sets up the show/hide animation. OnEulaLoaded
 * then takes the load result and fills the label.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollEulaPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.UnityCommons.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.ScrollEulaPanel
{
  public class ScrollEulaPanelLogic : AParsedUserInterfaceBase, IScrollEulaPanel
  {
    #region Members
    private AnimationRepository mAnimations;
    /// <summary>
    /// Kept from SetData so that OnEulaLoaded can enable it when the text arrives.
    /// </summary>
    private ILogicButton mAcceptButton;
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel ScrollEulaPanel { get; private set; }
    public ILogicLabel Text { get; private set; }
    public ILogicTweener IntroTween { get; private set; }
    public ILogicTweener OutroTween { get; private set; }
    #endregion

    #region Constructor
    public ScrollEulaPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/ScrollEulaPanel", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();
      ScrollEulaPanel = new LogicPanel(null, "/ScrollEulaPanel/ScrollEulaPanel");
      Panel = ScrollEulaPanel;
      Text = new LogicLabel(ScrollEulaPanel, "/ScrollEulaPanel/Text");
      LogicElementList.Add(Text);
      ScrollEulaPanel.Children.Add(Text);
      IntroTween = new LogicTweener(ScrollEulaPanel, "/ScrollEulaPanel/IntroTween");
      LogicElementList.Add(IntroTween);
      ScrollEulaPanel.Children.Add(IntroTween);
      OutroTween = new LogicTweener(ScrollEulaPanel, "/ScrollEulaPanel/OutroTween");
      LogicElementList.Add(OutroTween);
      ScrollEulaPanel.Children.Add(OutroTween);
    }
    #endregion

    #region AUserInterface Methods
    public override void Dispose()
    {
      if (mAnimations != null)
        mAnimations.Dispose();

      mBindings.Dispose();
      base.Dispose();
    }

    protected override void InitializeLogicClass()
    {
      // Sets up the panel's draggable behavior with the Text label passed in. DraggablePanel and
      // SetData later read Panel.DraggablePanel.
      Panel.InitializeDraggable(Text);
    }
    #endregion

    #region IScrollEulaPanel Implementation
    public ILogicDraggablePanel DraggablePanel { get { return Panel.DraggablePanel; } }

    public void SetData(EulaWindowData data, ILogicScrollbar scrollBar, ILogicButton acceptButton, IUIContext uiContext)
    {
      // Stored before the load starts, so the callback finds it set even if LoadText calls back at
      // once.
      mAcceptButton = acceptButton;
      // The scrollbar is passed in rather than created here, and becomes the vertical scrollbar of
      // the panel's draggable area.
      Panel.DraggablePanel.VerticalScrollbar = scrollBar;
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
      // EulaIndex picks one name from AvailableEulas, and the path puts that name under the eula
      // folder: a name of terms gives eula/terms.
      var eula = data.AvailableEulas[data.EulaIndex];
      var path = string.Join("/", new[] { "eula", eula });
      Logger.Info("Loading eula at path: {0}", path);
      ClientRuntimePlatform.Instance.StreamingAssetLoader.LoadText(path, OnEulaLoaded);
      mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    /// <summary>
    /// Receives the result of the text load that SetData started.
    /// </summary>
    private void OnEulaLoaded(LoadResult<string> result)
    {
      if (!result.Succeeded)
      {
        Logger.Error("ScrollEulaPanelLogic.OnEulaLoaded(): {0}", result.Error);
      }
      else
      {
        // Only a successful load enables the accept button. On failure an error is logged, the
        // button keeps whatever state it had, and the label text is left unchanged.
        mAcceptButton.IsEnabled = true;
        Text.Text = result.Value;
      }
    }
    #endregion
  }
}
