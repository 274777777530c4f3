/*
 * Shows one block of text in a meta UI panel loaded from the given asset bundle. The constructor
 * builds a panel with a single label. Each Set method binds a string to that label through the
 * shared binding repository and then calls Initialize on the repository. The methods differ in how
 * they translate: category, tactics and faction text is passed a translating function, story text
 * is translated before binding, and SetData binds the text unchanged.
 */
namespace RENSAREN.Client.UserInterface.InfoTextPanel {
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
  using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
  using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
  using Dalvevio.Unity.LocalizationManagment;
  using Dalvevio.Unity.NGUI.DataBinding;
  using RENSAREN.Client.Interfaces.UserInterface.InfoTextPanel;
  using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
  using RENSAREN.Client.UserInterface.Utilities;
  using System;
  using System.Collections.Generic;
  using UnityEngine;




  public class InfoTextPanelLogic : AParsedUserInterfaceBase, IInfoTextPanel {
    /// <summary>
    /// Shared by every Set method, each of which registers a one-time binding on the label; Dispose
    /// releases it.
    /// </summary>
    private readonly BindingRepository mBindings = new BindingRepository();


    public ILogicPanel InfoTextPanel { get; private set; }
    public ILogicLabel Text { get; private set; }





    public InfoTextPanelLogic(AssetBundle source)
      : base(@"UserInterface/MetaUI/Panels/InfoTextPanel", source) {
      CreateLogicInstances();
    }

    private void CreateLogicInstances() {
      LogicElementList = new List<ILogicElement>();

      // The panel has no parent and is assigned to the base Panel property. The label below is
      // parented to it and is also added to both LogicElementList and the panel's Children.
      InfoTextPanel = new LogicPanel(null, @"/InfoTextPanel/InfoTextPanel");
      Panel = InfoTextPanel;

      this.Text = new LogicLabel(this.InfoTextPanel, @"/InfoTextPanel/Text");
      LogicElementList.Add(this.Text);
      this.InfoTextPanel.Children.Add(this.Text);
    }

    public override void Dispose() {
      // Releases the bindings held in mBindings before the base class cleanup runs.
      mBindings.Dispose();
      base.Dispose();
    }

    protected override void InitializeLogicClass() {
    }


    public void SetShellCategoryData(IShellContentViewModel viewModel) {
      // Binds the category of the view model's skill, translated by the localization manager.
      mBindings.BindOnce(viewModel.Skill.Category, Element.Text(this.Text), value => LocalizationManager.Instance.TranslateText(value));
      mBindings.Initialize();
    }


    public void SetTacticsData(string tactics) {
      mBindings.BindOnce(tactics, Element.Text(this.Text), value => LocalizationManager.Instance.TranslateText(value));
      mBindings.Initialize();
    }

    public void SetFactionData(string description) {
      mBindings.BindOnce(description, Element.Text(this.Text), value => LocalizationManager.Instance.TranslateText(value));
      mBindings.Initialize();
    }

    /// <summary>
    /// Role and statement are translated separately and joined by two newlines, so the statement
    /// starts after a blank line. A null or empty statement leaves only the translated role.
    /// </summary>
    public void SetStoryData(string role, string statement) {
      string text = LocalizationManager.Instance.TranslateText(role);
      if (!string.IsNullOrEmpty(statement))
        text += Environment.NewLine + Environment.NewLine + LocalizationManager.Instance.TranslateText(statement);
      // The text is already translated, so no translating function is passed here.
      mBindings.BindOnce(text, Element.Text(this.Text));
      mBindings.Initialize();
    }

    public void SetData(string text) {
      // Binds the text exactly as given, with no translation.
      mBindings.BindOnce(text, Element.Text(this.Text));
      mBindings.Initialize();
    }
  }
}
