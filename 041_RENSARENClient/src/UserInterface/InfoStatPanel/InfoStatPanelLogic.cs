/*
 * Drives a UI panel that shows one stat as an icon, a name, a progress bar and a value label. The
 * constructor passes the panel's resource path and the asset bundle to the base class. It then
 * builds a logic wrapper for each element, addressed by a path under the panel's root. Callers
 * push all display data at once through SetData, and the class keeps no other state.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using RENSAREN.Client.Interfaces.UserInterface.InfoStatPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoStatPanel
{
  public class InfoStatPanelLogic : AParsedUserInterfaceBase, IInfoStatPanel
  {
    public ILogicPanel InfoStatPanel { get; private set; }

    public ILogicProgressbar ValueSlider { get; private set; }

    public ILogicLabel Value { get; private set; }

    public ILogicLabel Name { get; private set; }

    public ILogicSprite Icon { get; private set; }

    public InfoStatPanelLogic(AssetBundle source)
      : base("UserInterface/MetaUI/Panels/InfoStatPanel", source)
    {
      this.CreateLogicInstances();
    }

    private void CreateLogicInstances()
    {
      this.LogicElementList = new List<ILogicElement>();
      // The root panel gets a null parent and becomes the base class's Panel. Every other element
      // takes it as parent and is added both to LogicElementList and to its Children, so each list
      // ends up with four entries.
      this.InfoStatPanel = new LogicPanel(null, "/InfoStatPanel/InfoStatPanel");
      this.Panel = this.InfoStatPanel;
      this.ValueSlider = new LogicProgressbar(this.InfoStatPanel, "/InfoStatPanel/ValueSlider");
      this.LogicElementList.Add(this.ValueSlider);
      this.InfoStatPanel.Children.Add(this.ValueSlider);
      // Although its path lies under the slider's foreground, the value label is registered
      // directly on the panel, not on the slider.
      this.Value = new LogicLabel(this.InfoStatPanel, "/InfoStatPanel/ValueSlider/Foreground/Value");
      this.LogicElementList.Add(this.Value);
      this.InfoStatPanel.Children.Add(this.Value);
      this.Name = new LogicLabel(this.InfoStatPanel, "/InfoStatPanel/Name");
      this.LogicElementList.Add(this.Name);
      this.InfoStatPanel.Children.Add(this.Name);
      this.Icon = new LogicSprite(this.InfoStatPanel, "/InfoStatPanel/IconScale/Icon");
      this.LogicElementList.Add(this.Icon);
      this.InfoStatPanel.Children.Add(this.Icon);
    }

    protected override void InitializeLogicClass()
    {
    }

    public void SetData(string statValue, string statName, Color statColor, float relativeStatStrength, string iconName)
    {
      this.Icon.SpriteName = iconName;
      // Comes after SpriteName is set, so the resize works on the newly assigned sprite.
      this.Icon.MakePixelPerfect();
      this.Name.Text = statName;
      // Passed through as given, with no clamping in this method.
      this.ValueSlider.Value = relativeStatStrength;
      this.ValueSlider.ForegroundColor = statColor;
      this.Value.Text = statValue;
    }
  }
}
