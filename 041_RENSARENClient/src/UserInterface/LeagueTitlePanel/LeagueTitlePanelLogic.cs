/*
 * Wraps the league title panel prefab from the given asset bundle in a root logic panel holding a
 * line sprite, a small top title and a big bottom title, each located by hierarchy path. SetData
 * fills both labels and hides the small title when its text is missing.
 */
using RENSAREN.Client.Interfaces.UserInterface.LeagueTitlePanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueTitlePanel
{
    public class LeagueTitlePanelLogic : AParsedUserInterfaceBase, ILeagueTitlePanel
    {
        public ILogicPanel LeagueTitlePanel { get; private set; }

        public ILogicSprite Line { get; private set; }

        public ILogicLabel TitleSmall { get; private set; }

        public ILogicLabel TitleBig { get; private set; }

        public LeagueTitlePanelLogic(AssetBundle source): base("UserInterface/MetaUI/Panels/LeagueTitlePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root has no parent and doubles as the base class's Panel; children are
            // registered in LogicElementList and the root's Children in the order line, small
            // title, big title.
            LeagueTitlePanel = new LogicPanel(null, "/LeagueTitlePanel/LeagueTitlePanel");
            Panel = LeagueTitlePanel;
            Line = new LogicSprite(LeagueTitlePanel, "/LeagueTitlePanel/OffsetGroup/ContentGroup/Line");
            LogicElementList.Add(Line);
            LeagueTitlePanel.Children.Add(Line);
            TitleSmall = new LogicLabel(LeagueTitlePanel, "/LeagueTitlePanel/OffsetGroup/ContentGroup/TextGroup/TitleSmall");
            LogicElementList.Add(TitleSmall);
            LeagueTitlePanel.Children.Add(TitleSmall);
            TitleBig = new LogicLabel(LeagueTitlePanel, "/LeagueTitlePanel/OffsetGroup/ContentGroup/TextGroup/TitleBig");
            LogicElementList.Add(TitleBig);
            LeagueTitlePanel.Children.Add(TitleBig);
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(string topText, string bottomText)
        {
            // A null or empty top text hides TitleSmall and leaves its text unchanged, so
            // SetData("", "Gold") shows only Gold in the big title, while SetData("Season",
            // "Gold") sets both labels.
            if (!string.IsNullOrEmpty(topText)) TitleSmall.Text = topText; else TitleSmall.Visible = false;
            TitleBig.Text = bottomText;
        }
    }
}
