/*
 * Wraps the league image panel prefab, loaded from the given asset bundle by the base constructor,
 * in logic objects: a root panel, a line sprite and an icon texture, each located by its hierarchy
 * path. The constructor builds these wrappers, InitializeLogicClass marks the icon transparent,
 * and SetData routes an image value into the icon's texture through a binding repository that
 * Dispose releases.
 */
using RENSAREN.Client.Interfaces.UserInterface.LeagueImagePanel;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueImagePanel
{
    public class LeagueImagePanelLogic : AParsedUserInterfaceBase, ILeagueImagePanel
    {
        public ILogicPanel LeagueImagePanel { get; private set; }

        public ILogicSprite Line { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        /// <summary>
        /// Collects the bindings made by SetData for the icon texture; it is disposed together with
        /// the panel.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public LeagueImagePanelLogic(AssetBundle source): base("UserInterface/MetaUI/Panels/LeagueImagePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent and also becomes the base class's Panel; each child is
            // then registered both in LogicElementList and in the root's Children.
            LeagueImagePanel = new LogicPanel(null, "/LeagueImagePanel/LeagueImagePanel");
            Panel = LeagueImagePanel;
            Line = new LogicSprite(LeagueImagePanel, "/LeagueImagePanel/OffsetGroup/Line");
            LogicElementList.Add(Line);
            LeagueImagePanel.Children.Add(Line);
            Icon = new LogicSimpleTexture(LeagueImagePanel, "/LeagueImagePanel/OffsetGroup/Icon");
            LogicElementList.Add(Icon);
            LeagueImagePanel.Children.Add(Icon);
        }

        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }

        public void SetData(string image)
        {
            mBindings.BindOnce(image, Image.Texture(Icon));
            mBindings.Initialize();
        }
    }
}
