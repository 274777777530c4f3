/*
 * Provides an IHardCurrencyBalanceViewModel whose methods all do nothing. Its two observable
 * values are settable properties that stay null until someone assigns them.
 */
namespace RENSAREN.Client.UserInterface.WindowTesting
{
  using System;
  using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
  using Dalvevio.Unity.NGUI.DataBinding;

  public class FakeHardcurrencyBalanceViewModel : IHardCurrencyBalanceViewModel
  {
    #region Implementation of IHardCurrencyBalanceViewModel

    public IObservableValue<int> HardCurrencyBalance { get; set; }

    public IObservableValue<bool> DisplayHardcurrencyInFront { get; set; }

    /// <summary>
    /// The bodies are empty, so calls cause no balance update or reordering.
    /// </summary>
    public void InvokeHardCurrencyBalanceUpdate()
    {
    }

    public void MoveToFront()
    {
    }

    public void MoveToBack()
    {
    }

    public void MoveToAbsoluteBack()
    {
    }

    public void OnHardCurrencyBalanceUpdated(object sender, EventArgs e)
    {
    }

    #endregion
  }
}
