/*
 * Shows a ship's health and aether in a captain panel as localized labels and fill-amount sprites,
 * and animates them when the values change. The constructor passes the panel asset path to the
 * base class and wraps each named child in a logic element. Each child is registered both in
 * LogicElementList and in the root panel's Children. SetData must run before anything is shown: it
 * creates the animation repository, binds visibility, the starting values, friend/foe colours and
 * the change animations, then initializes both repositories. Dispose releases the animations, then
 * the bindings, then the base class.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.CaptainPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.CaptainPanel
{
  public class CaptainPanelLogic : AParsedUserInterfaceBase, ICaptainPanel
  {
    /// <summary>
    /// Length of every value-change animation, passed to each Linear step in BindAnimations.
    /// </summary>
    private const float VALUE_CHANGE_DURATION = 0.25f;

    private readonly BindingRepository mBindings = new BindingRepository();
    /// <summary>
    /// Stays null until SetData runs; Dispose checks for this.
    /// </summary>
    private AnimationRepository mAnimations;

    #region Elements

    public ILogicPanel CaptainPanel { get; private set; }
    public ILogicTweener HideAetherLossTween { get; private set; }
    public ILogicTweener ShowAetherLossTween { get; private set; }
    public ILogicTweener AetherHighlightObjectTween { get; private set; }
    public ILogicSprite AetherIndicator { get; private set; }
    public ILogicLabel Aether { get; private set; }
    public ILogicSprite HealthIndicator { get; private set; }
    public ILogicTweener HealthHighlightObjectTween { get; private set; }
    public ILogicLabel Health { get; private set; }

    #endregion ///Elements

    public CaptainPanelLogic(AssetBundle source = null) : base("UserInterface/CombatUI/Panels/CaptainPanel", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      // The root panel is not added to this list; only its children are.
      LogicElementList = new List<ILogicElement>();

      CaptainPanel = new LogicPanel(null, "/CaptainPanel/CaptainPanel");
      // The root panel is exposed to the base class through Panel.
      this.Panel = CaptainPanel;

      HideAetherLossTween = new LogicTweener(CaptainPanel, "/CaptainPanel/HideAetherLossTween");
      LogicElementList.Add(HideAetherLossTween);
      CaptainPanel.Children.Add(HideAetherLossTween);

      ShowAetherLossTween = new LogicTweener(CaptainPanel, "/CaptainPanel/ShowAetherLossTween");
      LogicElementList.Add(ShowAetherLossTween);
      CaptainPanel.Children.Add(ShowAetherLossTween);

      AetherHighlightObjectTween = new LogicTweener(CaptainPanel, "/CaptainPanel/OffsetGroup/AetherGroup/AetherHighlightObjectTween");
      LogicElementList.Add(AetherHighlightObjectTween);
      CaptainPanel.Children.Add(AetherHighlightObjectTween);
      AetherIndicator = new LogicSprite(CaptainPanel, "/CaptainPanel/OffsetGroup/AetherGroup/AetherIndicator");
      LogicElementList.Add(AetherIndicator);
      CaptainPanel.Children.Add(AetherIndicator);

      Aether = new LogicLabel(CaptainPanel, "/CaptainPanel/OffsetGroup/AetherGroup/Aether");
      LogicElementList.Add(Aether);
      CaptainPanel.Children.Add(Aether);

      HealthIndicator = new LogicSprite(CaptainPanel, "/CaptainPanel/OffsetGroup/HealthGroup/HealthIndicator");
      LogicElementList.Add(HealthIndicator);
      CaptainPanel.Children.Add(HealthIndicator);


      HealthHighlightObjectTween = new LogicTweener(CaptainPanel, "/CaptainPanel/OffsetGroup/HealthGroup/HealthHighlightObjectTween");
      LogicElementList.Add(HealthHighlightObjectTween);
      CaptainPanel.Children.Add(HealthHighlightObjectTween);
      Health = new LogicLabel(CaptainPanel, "/CaptainPanel/OffsetGroup/HealthGroup/Health");
      LogicElementList.Add(Health);
      CaptainPanel.Children.Add(Health);
    }

    public override void Dispose()
    {
      // The null check lets a panel that never received data be disposed.
      if (mAnimations != null) mAnimations.Dispose();
      mBindings.Dispose();
      base.Dispose();
    }

    protected override void InitializeLogicClass()
    {
    }

    public void SetData(IShipViewModel ship, IObservableValue<bool> isVisible, IUIContext uiContext)
    {
      // The repository runs on the UI context's update dispatcher, so it cannot be built in the
      // constructor.
      mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

      mBindings.Bind(isVisible, Utilities.Panel.Visible(this));

      // Sets the starting health text and fill from the current values; for example, 30 of 120
      // health gives a fill of 0.25.
      mBindings.BindOnce(
        ship.CurrentHealth.Value,
        Health.Text(),
        v => LocalizationManager.Instance.TranslateText("CaptainPanel_Health", v));
      mBindings.BindOnce(
        ship.CurrentHealth.Value,
        HealthIndicator.FillAmount(),
        health => (float)health / ship.MaxHealth.Value);

      mBindings.BindOnce(
        ship.Aether.Value.CurrentAether,
        Aether.Text(),
        v => LocalizationManager.Instance.TranslateText("CaptainPanel_Aether", v));
      // The aether fill is its current value divided by its maximum, computed from the same value
      // snapshot.
      mBindings.BindOnce(
        ship.Aether.Value,
        AetherIndicator.FillAmount(), v => (float)v.CurrentAether / v.MaxAether);

      // Colours the health indicator according to whether the ship is the player's own.
      Helper.BindFriendFoeColors(mBindings, ship.IsOwn, HealthIndicator, uiContext.Config);
      BindAnimations(ship);

      // Initialization runs only after every binding and animation has been registered.
      mBindings.Initialize();
      mAnimations.Initialize();
    }

    private void BindAnimations(IShipViewModel ship)
    {
      // The trigger compares old and new health clamped to 0..MaxHealth. With a maximum of 100, a
      // change from 120 to 130 clamps to 100 both times, so no animation plays. Each interpolated
      // frame is clamped the same way, so neither the label nor the fill leaves that range. After
      // the parallel steps, Do writes the final text from the unclamped current health under a
      // different text key.
      mAnimations
        .TriggerOn(ship.CurrentHealth, (o, v) => Math.Max(Math.Min(o, ship.MaxHealth.Value), 0) != Math.Max(Math.Min(v, ship.MaxHealth.Value), 0))
        .Parallel(
          c => c.Linear(
            Health.Text(),
            VALUE_CHANGE_DURATION,
            v => LocalizationManager.Instance.TranslateText("CaptainPanel_Health", Math.Max(Math.Min(v, ship.MaxHealth.Value), 0))),
          c => c.Linear(
            HealthIndicator.FillAmount(),
            VALUE_CHANGE_DURATION,
            v => Math.Max(Math.Min(v, ship.MaxHealth.Value), 0) / ship.MaxHealth.Value),
          c => c.Tween(HealthHighlightObjectTween)
        )
        .Do(() => Health.Text = LocalizationManager.Instance.TranslateText("Captain_CurrentHealth", ship.CurrentHealth.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)));

      // Only a change in CurrentAether triggers this animation; a change to MaxAether alone does
      // not. Each Linear step interpolates from a value derived from the old AetherValue to one
      // derived from the new AetherValue. The fill animates from the old ratio to the new one,
      // while the highlight tween plays alongside.
      mAnimations
        .TriggerOn(ship.Aether, (o, v) => o.CurrentAether != v.CurrentAether)
        .Parallel(
          c => c.Linear<ServerClientCommons.Interfaces.AetherValue>(
            Aether.Text(),
            (o, v) => o.CurrentAether,
            (o, v) => v.CurrentAether,
            VALUE_CHANGE_DURATION,
            v => LocalizationManager.Instance.TranslateText("CaptainPanel_Aether", v)),
          c => c.Linear<ServerClientCommons.Interfaces.AetherValue>(
            AetherIndicator.FillAmount(),
            (o, v) => (float)o.CurrentAether / o.MaxAether,
            (o, v) => (float)v.CurrentAether / v.MaxAether,
            VALUE_CHANGE_DURATION),
          c => c.Tween(AetherHighlightObjectTween))
        .Do(() => Aether.Text = LocalizationManager.Instance.TranslateText("Captain_CurrentAether", ship.Aether.Value.CurrentAether.ToString(System.Globalization.CultureInfo.InvariantCulture)));
    }
  }
}
