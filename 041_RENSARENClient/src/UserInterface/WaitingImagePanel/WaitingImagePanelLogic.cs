/*
 * Drives a waiting screen built from two doors and a background sprite, loaded from an asset
 * bundle under a fixed panel path. The constructor wraps each scene element in a logic object that
 * is registered both in LogicElementList and as a child of the panel. The background starts
 * hidden. The show and hide sequences exist only after SetupShowHideAnimation receives a UI
 * context. That call decides once whether the background is shown, and wires the door tweens to
 * the show and hide events, which end by calling ShowFinished or HideFinished.
 */
namespace RENSAREN.Client.UserInterface.WaitingImagePanel
{
  using System.Collections.Generic;

  using Dalvevio.Unity;
  using Dalvevio.Unity.Audio;
  using Dalvevio.Unity.AudioController;
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
  using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
  using Dalvevio.Unity.NGUI.DataBinding;

  using RENSAREN.Client.Interfaces.UserInterface;
  using RENSAREN.Client.Interfaces.UserInterface.WaitingImagePanel;
  using RENSAREN.Client.UserInterface.Animations;
  using RENSAREN.Client.UserInterface.Utilities;
  
  using UnityEngine;

  public class WaitingImagePanelLogic : AParsedUserInterfaceBase, IWaitingImagePanel
  {
    #region Public Properties

    public ILogicPanel WaitingImagePanel { get; private set; }

    public ILogicTweener DoorLeftIntroTween { get; private set; }

    public ILogicTweener DoorLeftOutroTween { get; private set; }

    public ILogicGameObject DoorLeft { get; private set; }

    public ILogicTweener DoorRightIntroTween { get; private set; }

    public ILogicTweener DoorRightOutroTween { get; private set; }

    public ILogicGameObject DoorRight { get; private set; }

    public ILogicSprite Background { get; private set; }
     
    #endregion

    #region Private Members

    /// <summary>
    /// Created only in SetupShowHideAnimation, so it stays null until that runs; Dispose checks for
    /// this.
    /// </summary>
    private AnimationRepository mAnimations;

    /// <summary>
    /// Holds the one-time Background visibility binding; built with the object so Dispose can
    /// always release it.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();

    #endregion

    #region Construction and Initialization

    public WaitingImagePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/WaitingImagePanel", source)
    {
      this.CreateLogicInstances();
    }

    /// <summary>
    /// Every element is constructed with the panel as parent and a path under /WaitingImagePanel/,
    /// then added to both LogicElementList and the panel's Children; a new element needs both
    /// registrations in the same way.
    /// </summary>
    private void CreateLogicInstances()
    {
      LogicElementList = new List<ILogicElement>();

      this.WaitingImagePanel = new LogicPanel(null, "/WaitingImagePanel/WaitingImagePanel");
      // Exposes the same panel through the base class's Panel property.
      this.Panel = this.WaitingImagePanel;
      DoorLeftIntroTween = new LogicTweener(WaitingImagePanel, "/WaitingImagePanel/DoorLeftIntroTween");
      LogicElementList.Add(DoorLeftIntroTween);
      WaitingImagePanel.Children.Add(DoorLeftIntroTween);
      DoorLeftOutroTween = new LogicTweener(WaitingImagePanel, "/WaitingImagePanel/DoorLeftOutroTween");
      LogicElementList.Add(DoorLeftOutroTween);
      WaitingImagePanel.Children.Add(DoorLeftOutroTween);
      DoorLeft = new LogicGameObject(WaitingImagePanel, "/WaitingImagePanel/DoorLeft");
      LogicElementList.Add(DoorLeft);
      WaitingImagePanel.Children.Add(DoorLeft);
      DoorRightIntroTween = new LogicTweener(WaitingImagePanel, "/WaitingImagePanel/DoorRightIntroTween");
      LogicElementList.Add(DoorRightIntroTween);
      WaitingImagePanel.Children.Add(DoorRightIntroTween);
      DoorRightOutroTween = new LogicTweener(WaitingImagePanel, "/WaitingImagePanel/DoorRightOutroTween");
      LogicElementList.Add(DoorRightOutroTween);
      WaitingImagePanel.Children.Add(DoorRightOutroTween);
      DoorRight = new LogicGameObject(WaitingImagePanel, "/WaitingImagePanel/DoorRight");
      LogicElementList.Add(DoorRight);
      WaitingImagePanel.Children.Add(DoorRight);
      Background = new LogicSprite(WaitingImagePanel, "/WaitingImagePanel/Background");
      LogicElementList.Add(Background);
      WaitingImagePanel.Children.Add(Background);
    }

    public override void Dispose()
    {
      // mAnimations is still null when SetupShowHideAnimation was never called.
      if (mAnimations != null) mAnimations.Dispose();
      // Own resources are released before the base class disposes.
      mBindings.Dispose();
      base.Dispose();
    }

    protected override void InitializeLogicClass()
    {
      // Background starts hidden; SetupShowHideAnimation can make it visible again for scripted
      // missions.
      Background.Visible = false;
    }

    #endregion

    #region Public Methods

    public void SetupShowHideAnimation(bool isScriptedMission, IUIContext uiContext)
    {
      // Built here rather than in the constructor because it needs the context's update dispatcher
      // to advance the animations.
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

      // Example: isScriptedMission true makes Background visible, false keeps it hidden.
      mBindings.BindOnce(isScriptedMission, Element.Visible(Background));

      this.BindAnimations();

      // Both repositories are initialized only after the binding and the animations have been
      // registered in them.
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void BindAnimations()
    {
      // Show: both door intro tweens and the gate sound start together, and ShowFinished runs
      // after that parallel step completes.
      mAnimations.OnShow(this)
        .Parallel(
          c => c.Tween(DoorLeftIntroTween),
          c => c.Tween(DoorRightIntroTween),
          c => c.Do(() => SoundManager.PlaySound(@"Sound/UI/Close_Gates_0000", AudioChannel.ChannelType.UserInterface)))
        .Do(ShowFinished);
      
      // Hide: the doors play their outro tweens, then doors and background are hidden, then both
      // intro tweens play again before HideFinished runs.
      mAnimations.OnHide(this).Parallel(c => c.Tween(DoorLeftOutroTween), c => c.Tween(DoorRightOutroTween))
        .Do(() => this.DoorLeft.Visible = false)
        .Do(() => this.DoorRight.Visible = false)
        .Do(() => this.Background.Visible = false)
        .Parallel(c => c.Tween(DoorLeftIntroTween), c => c.Tween(DoorRightIntroTween))
        .Do(HideFinished);
    }

    #endregion
  }
}
