/*
 * Loads the tier header logo panel layout from the given asset bundle and maps it to a small logic
 * tree: a root panel with one texture child, Icon. The constructor builds this tree right after
 * the base constructor runs, and the root becomes the class's Panel.
 */
namespace RENSAREN.Client.UserInterface.TierHeaderLogoPanel
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using RENSAREN.Client.Interfaces.UserInterface.TierHeaderLogoPanel;
    using System.Collections.Generic;
    using UnityEngine;

    public class TierHeaderLogoPanelLogic : AParsedUserInterfaceBase, ITierHeaderLogoPanel
    {
        public ILogicPanel TierHeaderLogoPanel { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public TierHeaderLogoPanelLogic(AssetBundle source) 
            : base(@"UserInterface/MetaUI/Panels/TierHeaderLogoPanel", source)
        {
            this.CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            this.LogicElementList = new List<ILogicElement>();
            // The root panel has a null parent, and its path is the base of the child path below.
            this.TierHeaderLogoPanel = new LogicPanel(null, @"/TierHeaderLogoPanel/TierHeaderLogoPanel");
            this.Panel = this.TierHeaderLogoPanel;

            this.Icon = new LogicSimpleTexture(this.TierHeaderLogoPanel, @"/TierHeaderLogoPanel/Icon");
            // The icon is registered twice, in LogicElementList and in the root panel's Children,
            // so it can be reached from either.
            LogicElementList.Add(this.Icon);
            this.TierHeaderLogoPanel.Children.Add(Icon);
        }

        protected override void InitializeLogicClass()
        {
        }
    }
}
