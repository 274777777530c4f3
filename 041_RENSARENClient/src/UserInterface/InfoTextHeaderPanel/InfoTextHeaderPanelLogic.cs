/*
 * Drives a header panel that holds a single text label. The constructor passes the panel path and
 * asset bundle to the base class, then wraps the root panel and its label. SetData only replaces
 * the label's text.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using RENSAREN.Client.Interfaces.UserInterface.InfoTextHeaderPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoTextHeaderPanel
{
  public class InfoTextHeaderPanelLogic : AParsedUserInterfaceBase, IInfoTextHeaderPanel
  {
    public ILogicPanel InfoTextHeaderPanel { get; private set; }

    public ILogicLabel Text { get; private set; }

    public InfoTextHeaderPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/InfoTextHeaderPanel", source)
    {
      this.CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      this.LogicElementList = new List<ILogicElement>();
      // The root panel has a null parent and also serves as the base Panel. The label is
      // registered both as a logic element and as a child of this panel.
      this.InfoTextHeaderPanel = new LogicPanel(null, "/InfoTextHeaderPanel/InfoTextHeaderPanel");
      this.Panel = this.InfoTextHeaderPanel;
      this.Text = new LogicLabel(this.InfoTextHeaderPanel, "/InfoTextHeaderPanel/Text");
      this.LogicElementList.Add(this.Text);
      this.InfoTextHeaderPanel.Children.Add(this.Text);
    }

    protected override void InitializeLogicClass()
    {
    }

    public void SetData(string text)
    {
      // Writes straight to the label on each call, so the most recent text replaces any earlier
      // one.
      this.Text.Text = text;
    }
  }
}
