#region Usings

using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

using RENSAREN.Client.Interfaces.UserInterface.StatusSubPanel;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.StatusSubPanel {
    public class StatusSubPanelLogic : AParsedUserInterfaceBase, IStatusSubPanel {
        public ILogicPanel StatusSubPanel { get; private set; }

        public ILogicButton CancelButton { get; private set; }

        public ILogicSprite CancelIcon { get; private set; }

        public ILogicButton OkButton { get; private set; }

        public ILogicSprite OkIcon { get; private set; }

        public StatusSubPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/StatusSubPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            // Assigned a fresh list here. The root panel itself is never added, so the list holds
            // exactly CancelButton, CancelIcon, OkButton and OkIcon.
            LogicElementList = new List<ILogicElement>();
            StatusSubPanel = new LogicPanel(null, "/StatusSubPanel/StatusSubPanel");
            Panel = StatusSubPanel;
            CancelButton = new LogicButton(StatusSubPanel, "/StatusSubPanel/ButtonGroup/CancelGroup/ScaleGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            StatusSubPanel.Children.Add(CancelButton);
            // The icon's path nests under the cancel button's path, yet its logic parent is the
            // root panel, not CancelButton. In Children it is therefore a sibling of the button.
            CancelIcon = new LogicSprite(StatusSubPanel, "/StatusSubPanel/ButtonGroup/CancelGroup/ScaleGroup/CancelButton/CancelIcon");
            LogicElementList.Add(CancelIcon);
            StatusSubPanel.Children.Add(CancelIcon);
            OkButton = new LogicButton(StatusSubPanel, "/StatusSubPanel/ButtonGroup/OkGroup/ScaleGroup/OkButton");
            LogicElementList.Add(OkButton);
            StatusSubPanel.Children.Add(OkButton);
            OkIcon = new LogicSprite(StatusSubPanel, "/StatusSubPanel/ButtonGroup/OkGroup/ScaleGroup/OkButton/OkIcon");
            LogicElementList.Add(OkIcon);
            StatusSubPanel.Children.Add(OkIcon);
        }

        /// <summary>
        /// Empty override, so no setup runs beyond what the constructor has already done.
        /// </summary>
        protected override void InitializeLogicClass() {
        }
    }
}
