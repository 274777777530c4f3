/*
 * Builds the combat tutorial dialog from a prefab path inside the given asset bundle and wraps its
 * panel, continue button, icon and label in logic elements. SetData then binds a tutorial view
 * model to those elements, wires the button click and activates the bindings, and Dispose releases
 * the bindings before the base cleanup.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using System;

namespace RENSAREN.Client.UserInterface.CombatTutorialWindowPanel
{
    public class CombatTutorialWindowPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.CombatTutorialWindowPanel.ICombatTutorialWindowPanel
    {
        public ILogicPanel CombatTutorialWindowPanel { get; private set; }
        
        public ILogicButton ContinueButton { get; private set; }
        
        public ILogicSimpleTexture Icon { get; private set; }
        
        public ILogicLabel Text { get; private set; }
        
        public override void Dispose()
        {
            // The binding repository belongs to this instance, so it is released here, ahead of
            // the base disposal.
            mBindings.Dispose();

            base.Dispose();
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        public CombatTutorialWindowPanelLogic(UnityEngine.AssetBundle source) : base(
            "UserInterface/CombatUI/Panels/CombatTutorialWindowPanel",
            source)
        {
            // Runs once the base constructor finishes, so every element property is set when
            // construction completes.
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            base.LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The panel is the root, with a null parent; it becomes Panel but is not added to
            // LogicElementList.
            this.CombatTutorialWindowPanel = new LogicPanel(null, "/CombatTutorialWindowPanel/CombatTutorialWindowPanel");
            this.Panel = this.CombatTutorialWindowPanel;
            this.ContinueButton = new LogicButton(this.CombatTutorialWindowPanel, "/CombatTutorialWindowPanel/ContinueButton");
            // Each child goes into both the flat LogicElementList and the panel's Children
            // collection.
            base.LogicElementList.Add(this.ContinueButton);
            this.CombatTutorialWindowPanel.Children.Add(this.ContinueButton);
            this.Icon = new LogicSimpleTexture(this.CombatTutorialWindowPanel, "/CombatTutorialWindowPanel/Icon");
            base.LogicElementList.Add(this.Icon);
            this.CombatTutorialWindowPanel.Children.Add(this.Icon);
            this.Text = new LogicLabel(this.CombatTutorialWindowPanel, "/CombatTutorialWindowPanel/Text");
            base.LogicElementList.Add(this.Text);
            this.CombatTutorialWindowPanel.Children.Add(this.Text);
        }

        protected override void InitializeLogicClass()
        {
            this.Icon.Transparency = true;
        }

        public void SetData(RENSAREN.Client.Interfaces.ViewModels.Common.ITutorialDialogViewModel tutorial, Action dispose)
        {
            // The description is treated as a localization key and translated before it reaches
            // the label.
            mBindings.BindOnce(tutorial.Description, Element.Text(Text),
                v => LocalizationManager.Instance.TranslateText(v));
            mBindings.BindOnce(tutorial.Icon, Image.Texture(Icon));

            ContinueButton.Text = LocalizationManager.Instance.TranslateText("General_ContinueMessage");
            // The combined delegate runs dispose first and then tutorial.Close on each click.
            mBindings.Click(ContinueButton, dispose + tutorial.Close);

            // Called after every binding above is registered.
            mBindings.Initialize();
        }
    }
}
