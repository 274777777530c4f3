/*
 * Builds the victory/defeat dialog from a serialized panel asset and fills it in when SetData is
 * called. The constructor creates the root panel, a continue button and an icon as logic elements.
 * SetData registers the icon's texture path with the binding repository, sets the button's
 * localized text and then initializes the repository. Dispose releases those bindings before the
 * base class cleanup, and SetData depends on the elements already created in the constructor.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.VictoryDefeatDialogPanel;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.VictoryDefeatDialogPanel
{
    public class VictoryDefeatDialogPanelLogic : AParsedUserInterfaceBase, IVictoryDefeatDialogPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        public VictoryDefeatDialogPanelLogic(AssetBundle source) :
            base("UserInterface/CombatUI/Panels/VictoryDefeatDialogPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances of the elements in panel, grouping them according to the strings the UI was serialized with.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            
            
            VictoryDefeatDialogPanel = new LogicPanel(null, "/VictoryDefeatDialogPanel/VictoryDefeatDialogPanel");
            // The root panel is also assigned to the base class's Panel property. It is not added
            // to LogicElementList, which holds only its children.
            Panel = VictoryDefeatDialogPanel;

            
            // Each child is created with the root panel as its parent and is added both to
            // LogicElementList and to the root's Children.
            ContinueButton = new LogicButton(VictoryDefeatDialogPanel, "/VictoryDefeatDialogPanel/ContinueButton");
            LogicElementList.Add(ContinueButton);
            VictoryDefeatDialogPanel.Children.Add(ContinueButton);
            
            
            Icon = new LogicSimpleTexture(VictoryDefeatDialogPanel, "/VictoryDefeatDialogPanel/Icon");
            LogicElementList.Add(Icon);
            VictoryDefeatDialogPanel.Children.Add(Icon);
            
        }
        public override void Dispose()
        {
            // Bindings are disposed first, before the base class cleanup runs.
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }


        /// <summary>
        /// Point to access the dialog state from the outside.
        /// </summary>
        public ILogicPanel VictoryDefeatDialogPanel { get; private set; }

        /// <summary>
        /// Exit button.
        /// </summary>
        public ILogicButton ContinueButton { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public void SetData(string texturePath)
        {
            // Image.Texture returns an action that loads the texture at the given path through
            // UnityResources and assigns it to Icon.
            mBindings.BindOnce(texturePath, Image.Texture(Icon));
            Icon.Transparency = true;

            ContinueButton.Text = Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.
				TranslateText("VictoryDefeatWindow_ContinueMessage");
            
            // Initialize runs after the binding has been registered, so the icon binding is part
            // of it.
            mBindings.Initialize();
        }
    }
}
