/*
 * Shows the end-of-match statistics dialog. It wraps the layout's root panel, turn and duration
 * labels, button group and continue button as logic elements. SetData fills the labels once with
 * localized text built from the turn count and match duration, sets the continue button text, then
 * initializes the bindings. Dispose releases those bindings before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.StatisticsCenterDialog;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.StatisticsCenterDialog
{
  public class StatisticsCenterDialogLogic : AParsedUserInterfaceBase, IStatisticsCenterDialog
  {
    #region Element References

    public ILogicPanel StatisticsCenterDialog { get; private set; }
    public ILogicLabel MatchDuration { get; private set; }
    public ILogicLabel MatchTurns { get; private set; }
    public ILogicGameObject ButtonGroup { get; private set; }
    public ILogicButton ContinueButton { get; private set; }
    #endregion Element References

    private readonly BindingRepository mBindings = new BindingRepository();

    public StatisticsCenterDialogLogic(AssetBundle source)
      : base("UserInterface/CombatUI/Panels/StatisticsCenterDialog", source)
    {
      CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      // The list must exist before the Add calls; each element is registered both here and in the
      // panel's children.
      LogicElementList = new List<ILogicElement>();

      // Root panel with no parent, assigned to Panel so the base class uses it as the dialog root.
      StatisticsCenterDialog = new LogicPanel(null, "/StatisticsCenterDialog/StatisticsCenterDialog");
      Panel = StatisticsCenterDialog;

      MatchDuration = new LogicLabel(StatisticsCenterDialog, "/StatisticsCenterDialog/Values/MatchDuration/MatchDuration");
      LogicElementList.Add(MatchDuration);
      StatisticsCenterDialog.Children.Add(MatchDuration);

      MatchTurns = new LogicLabel(StatisticsCenterDialog, "/StatisticsCenterDialog/Values/Turns/MatchTurns");
      LogicElementList.Add(MatchTurns);
      StatisticsCenterDialog.Children.Add(MatchTurns);

      ButtonGroup = new LogicGameObject(StatisticsCenterDialog, "/StatisticsCenterDialog/ButtonGroup");
      LogicElementList.Add(ButtonGroup);
      StatisticsCenterDialog.Children.Add(ButtonGroup);

      ContinueButton = new LogicButton(StatisticsCenterDialog, "/StatisticsCenterDialog/ButtonGroup/ContinueButton");
      LogicElementList.Add(ContinueButton);
      StatisticsCenterDialog.Children.Add(ContinueButton);

    }

    /// <summary>
    /// Bindings are released before base disposal tears down the UI elements.
    /// </summary>
    public override void Dispose()
    {
      this.mBindings.Dispose();
      base.Dispose();
    }

    /// <summary>
    /// Registers nothing, so Dispose has no handlers to unregister.
    /// </summary>
    protected override void InitializeLogicClass()
    {
    }

    #region Outside Data Bindings

    public void SetData(int turnCount, TimeSpan duration)
    {
      // The count is formatted with invariant culture, e.g. 12 becomes "12", and inserted into the
      // localized turn count text.
      this.mBindings.BindOnce(LocalizationManager.Instance.TranslateText("Statistics_CenterDialogue_TurnCount", turnCount.ToString(CultureInfo.InvariantCulture)), MatchTurns.Text());
      // Uses the Minutes and Seconds components of the TimeSpan, each padded to two digits: 75
      // seconds gives "01:15".
      this.mBindings.BindOnce(LocalizationManager.Instance.TranslateText("Statistics_CenterDialogue_MatchDuration", string.Format("{0:D2}:{1:D2}", duration.Minutes, duration.Seconds)), MatchDuration.Text());

      // Assigned directly rather than through mBindings, so it is not part of the bindings
      // released in Dispose.
      ContinueButton.Text = LocalizationManager.Instance.TranslateText("StatisticsCenterDialog_ContinueMessage");

      // Applies the values registered by the BindOnce calls above to their labels.
      this.mBindings.Initialize();
    }

    #endregion Outside Data Bindings

  }
}
