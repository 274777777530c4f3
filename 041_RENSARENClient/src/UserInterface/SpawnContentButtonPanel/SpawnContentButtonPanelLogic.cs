/*
 * Builds the logic-side model of a small panel loaded through an asset bundle. The base class
 * receives the resource path and the bundle. A root panel, a checkbox and a texture are then
 * created, each bound to a hierarchy path string and registered both in the element list and among
 * the root's children.
 */
#region Usings

using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

using RENSAREN.Client.Interfaces.UserInterface.SpawnContentButtonPanel;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.SpawnContentButtonPanel {
    public class SpawnContentButtonPanelLogic : AParsedUserInterfaceBase, ISpawnContentButtonPanel {
        public ILogicPanel SpawnContentButtonPanel { get; private set; }

        public ILogicCheckbox Button { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public SpawnContentButtonPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/SpawnContentButtonPanel", source) {
            // Runs after the base constructor has returned, so the element list, Panel and the
            // three properties are still unset while the base constructor executes.
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            LogicElementList = new List<ILogicElement>();
            // The root has a null parent and is exposed through Panel but never added to
            // LogicElementList, which ends with two entries, Button then Icon.
            SpawnContentButtonPanel = new LogicPanel(null, "/SpawnContentButtonPanel/SpawnContentButtonPanel");
            Panel = SpawnContentButtonPanel;
            Button = new LogicCheckbox(SpawnContentButtonPanel, "/SpawnContentButtonPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            SpawnContentButtonPanel.Children.Add(Button);
            Icon = new LogicSimpleTexture(SpawnContentButtonPanel, "/SpawnContentButtonPanel/ButtonGroup/ScaleGroup/Icon");
            LogicElementList.Add(Icon);
            SpawnContentButtonPanel.Children.Add(Icon);
        }

        protected override void InitializeLogicClass() {
        }
    }
}
