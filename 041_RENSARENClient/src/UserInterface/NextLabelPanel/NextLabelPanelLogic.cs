/*
 * Wraps the combat UI's next-label prefab as a panel with a tiled background sprite and a title
 * label, both created in the constructor. The panel's visibility follows an observable flag passed
 * to SetData. Dispose releases that binding before the base cleanup runs.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces.UserInterface.NextLabelPanel;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.NextLabelPanel
{
    public class NextLabelPanelLogic : AParsedUserInterfaceBase , INextLabelPanel
    {
        public ILogicPanel NextLabelPanel { get; private set; }
        public ILogicSprite NextBackgroundTiled { get; private set; }
        public ILogicLabel NextTitle { get; private set; }

        public NextLabelPanelLogic(AssetBundle source) : base("UserInterface/CombatUI/Panels/NextLabelPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Both children are parented to the root panel and registered in LogicElementList and
        /// Children; the root itself is only stored as Panel.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            NextLabelPanel =
                new LogicPanel(null,
                    "/NextLabelPanel/NextLabelPanel");
            Panel = NextLabelPanel;
            NextBackgroundTiled =
                new LogicSprite(NextLabelPanel,
                    "/NextLabelPanel/Elements/NextBackgroundTiled");
            LogicElementList.Add(NextBackgroundTiled);
            NextLabelPanel.Children.Add(NextBackgroundTiled);
            NextTitle =
                new LogicLabel(NextLabelPanel,
                    "/NextLabelPanel/Elements/NextTitle");
            LogicElementList.Add(NextTitle);
            NextLabelPanel.Children.Add(NextTitle);
        }

        private readonly BindingRepository mBindings = new BindingRepository();

        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Binds the flag to this panel's visibility and then initializes the repository, so the
        /// binding is registered before Initialize runs.
        /// </summary>
        public void SetData(IObservableValue<bool> isVisible)
        {
            mBindings.Bind(isVisible, Utilities.Panel.Visible(this));
            mBindings.Initialize();
        }
    }
}
