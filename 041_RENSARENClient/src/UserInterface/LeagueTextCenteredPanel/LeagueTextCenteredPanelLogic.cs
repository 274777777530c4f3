/*
 * Wraps the centred league text panel prefab from the given asset bundle in a root logic panel
 * with one small title label, located by hierarchy path. SetData writes its text straight into
 * that label, and InitializeLogicClass adds no setup.
 */
using RENSAREN.Client.Interfaces.UserInterface.LeagueTextCenteredPanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueTextCenteredPanel
{
    public class LeagueTextCenteredPanelLogic : AParsedUserInterfaceBase, ILeagueTextCenteredPanel
    {
        public ILogicPanel LeagueTextCenteredPanel { get; private set; }

        public ILogicLabel TitleSmall { get; private set; }

        public LeagueTextCenteredPanelLogic(AssetBundle source): base("UserInterface/MetaUI/Panels/LeagueTextCenteredPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent and is also stored as the base class's Panel; the label
            // goes into both LogicElementList and the root's Children.
            LeagueTextCenteredPanel = new LogicPanel(null, "/LeagueTextCenteredPanel/LeagueTextCenteredPanel");
            Panel = LeagueTextCenteredPanel;
            TitleSmall = new LogicLabel(LeagueTextCenteredPanel, "/LeagueTextCenteredPanel/OffsetGroup/TitleSmall");
            LogicElementList.Add(TitleSmall);
            LeagueTextCenteredPanel.Children.Add(TitleSmall);
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(string text)
        {
            // A null or empty text is passed to the label as is; the label is never hidden here.
            TitleSmall.Text = text;
        }
    }
}
