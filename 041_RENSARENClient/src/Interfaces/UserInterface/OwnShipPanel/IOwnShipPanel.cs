/*
 * Declares a disposable own ship panel that is configured in a single SetData call. Ship, spawn
 * selection, turn order and visibility all arrive as observable values.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.OwnShipPanel
{
    using System;

    using RENSAREN.Client.Interfaces.ViewModels;
    using RENSAREN.Client.Interfaces.Visualization.Agents;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Interfaces.Wrapper;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The own ship panel interface.
    /// </summary>
    public interface IOwnShipPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// The add and remove callbacks take child panels, and the add callback also takes an
        /// anchor. The two anchor arrays hold anchors for master spell buttons and master spell
        /// descriptions. isOwnEntity is a predicate the panel can apply to visual entities.
        /// </summary>
        void SetData(IObservableValue<IShipViewModel> shipProperty, IObservableValue<ISpawnSelectionViewModel> spawnSelection, IObservableValue<bool> isVisible, Func<IVisualEntity, bool> isOwnEntity, Action<IUserInterfaceBase, IAnchorWrapper> addPanelCallback, IAnchorWrapper[] masterSpellButtonAnchors, IAnchorWrapper[] masterSpellDescriptionAnchors, IObservableValue<ITurnOrderViewModel> turnOrder, Action<IUserInterfaceBase> removePanelCallback, IUIContext uiContext);
    }
}
