/*
 * Builds the logic side of the panel loaded from
 * "UserInterface/CombatUI/Panels/OpponentNamePanel": one root panel holding one label, which shows
 * an opponent's name. The constructor builds this element tree right after the base constructor
 * runs. SetData then binds the panel's visibility to an observable flag through the binding
 * repository and copies the player's name into the label. Dispose releases those bindings before
 * the base class disposes.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.OpponentNamePanel;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.UserInterface.Utilities;
using U = UnityEngine;

namespace RENSAREN.Client.UserInterface.OpponentNamePanel
{
    public class OpponentNamePanelLogic : AParsedUserInterfaceBase, IOpponentNamePanel
    {
        private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();
        public ILogicPanel OpponentNamePanel
        {
            get;
            private set;
        }

        public ILogicLabel Name
        {
            get;
            private set;
        }

        public OpponentNamePanelLogic(U.AssetBundle source = null) : base("UserInterface/CombatUI/Panels/OpponentNamePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent. It is also assigned to the inherited Panel property.
            OpponentNamePanel = new LogicPanel(null, "/OpponentNamePanel/OpponentNamePanel");
            Panel = OpponentNamePanel;

            Name = new LogicLabel(OpponentNamePanel, "/OpponentNamePanel/Name");
            // The label is registered twice: in the flat element list and as a child of the root
            // panel.
            LogicElementList.Add(Name);
            OpponentNamePanel.Children.Add(Name);
        }

        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(Dalvevio.Unity.NGUI.DataBinding.IObservableValue<bool> isVisible, ICombatPlayerViewModel player)
        {
            mBindings.Bind(isVisible, this.Visible());

            Name.Text = player.Name;

            // Initialize is called only after Bind has registered the visibility binding.
            mBindings.Initialize();
        }
    }
}
