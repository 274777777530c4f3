/*
 * Drives a small text panel with one label, whose text is set through a binding repository rather
 * than written directly. Construction wraps the root panel and label as a flat list of logic
 * elements. SetData adds a one-time binding of the given text to the label and then initializes
 * the repository. Dispose releases those bindings before the base class is disposed.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.InfoTextSmallPanel;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoTextSmallPanel
{
  public class InfoTextSmallPanelLogic : AParsedUserInterfaceBase, IInfoTextSmallPanel
  {
    /// <summary>
    /// Created with the panel and released only in Dispose.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();
    public ILogicPanel InfoTextSmallPanel { get; private set; }

    public ILogicLabel Text { get; private set; }

    public InfoTextSmallPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/InfoTextSmallPanel", source)
    {
      this.CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      this.LogicElementList = new List<ILogicElement>();
      this.InfoTextSmallPanel = new LogicPanel(null, "/InfoTextSmallPanel/InfoTextSmallPanel");
      this.Panel = this.InfoTextSmallPanel;
      this.Text = new LogicLabel(this.InfoTextSmallPanel, "/InfoTextSmallPanel/Text");
      this.LogicElementList.Add(this.Text);
      this.InfoTextSmallPanel.Children.Add(this.Text);
    }

    protected override void InitializeLogicClass()
    {
    }

    /// <summary>
    /// Each call adds another binding to the same repository and runs Initialize on it again.
    /// </summary>
    public void SetData(string text)
    {
      this.mBindings.BindOnce(text, Element.Text(Text));
      this.mBindings.Initialize();
    }

    public override void Dispose()
    {
      this.mBindings.Dispose();
      base.Dispose();
    }
  }
}
