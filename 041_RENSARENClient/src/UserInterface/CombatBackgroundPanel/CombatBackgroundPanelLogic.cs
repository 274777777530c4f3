/*
 * Builds a logic model for the combat background panel that holds only its root panel. The
 * constructor creates that panel and exposes it through the base Panel property. No data, bindings
 * or animations are attached.
 */
namespace RENSAREN.Client.UserInterface.CombatBackgroundPanel
{
    using System.Collections.Generic;

    using Dalvevio.Unity;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI;
    using Dalvevio.Unity.NGUI.DataBinding;
    using global::RENSAREN.Client.UserInterface.Animations;

    public class CombatBackgroundPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.CombatBackgroundPanel.ICombatBackgroundPanel
    {
        public ILogicPanel CombatBackgroundPanel { get; private set; }
        
        public CombatBackgroundPanelLogic(UnityEngine.AssetBundle source)
            : base("UserInterface/MetaUI/Panels/CombatBackgroundPanel", source)
        {
            CreateLogicInstances();
        }


        private void CreateLogicInstances()
        {
            // The list stays empty because the root is its only element.
            LogicElementList = new List<ILogicElement>();

            // Created with a null parent, like the other root panels.
            CombatBackgroundPanel = new LogicPanel(null, "/CombatBackgroundPanel/CombatBackgroundPanel");
            Panel = CombatBackgroundPanel;
        }

        /// <summary>
        /// Empty override; this panel needs no extra setup.
        /// </summary>
        protected override void InitializeLogicClass() { }

    }
}
