/*
 * Declares a scrollable items panel with a layout grid, driven by a generic paging view model so
 * that any item type can be shown.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.ScrollItemsPanel
{
    using System;

    using RENSAREN.Client.Interfaces.UserInterface.Paging;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    /// <summary>
    /// The scroll items panel interface.
    /// </summary>
    public interface IScrollItemsPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicGrid LayoutGrid { get; }

        /// <summary>
        /// T is inferred from the paging view model. The three booleans are observable variables
        /// for the paging buttons' enabled state and for content changes toward the previous and
        /// next pages.
        /// </summary>
        void SetData<T>(IPagingViewModel<T> pagingViewModel, IObservableVariable<bool> pagingButtonsEnabled, IObservableVariable<bool> changeContentPrevious, IObservableVariable<bool> changeContentNext, IUIContext uiContext);
    }
}
