#region Usings

using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

using RENSAREN.Client.Interfaces.UserInterface.SpawnPanel;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.SpawnPanel {
    public class SpawnPanelLogic : AParsedUserInterfaceBase, ISpawnPanel {
        public ILogicPanel SpawnPanel { get; private set; }

        public SpawnPanelLogic(AssetBundle source = null)
            : base("UserInterface/CombatUI/Panels/SpawnPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            // The list is created empty and stays empty, since the root panel is assigned to Panel
            // without being added to it.
            LogicElementList = new List<ILogicElement>();
            SpawnPanel = new LogicPanel(null, "/SpawnPanel/SpawnPanel");
            Panel = SpawnPanel;
        }

        protected override void InitializeLogicClass() {
        }
    }
}
