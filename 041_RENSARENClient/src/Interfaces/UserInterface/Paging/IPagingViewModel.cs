/*
 * Declares a generic paging contract. A source collection goes in through a write-only property,
 * and the current page is read back as Content. Next and Previous move between pages, and the page
 * state is exposed as observable values plus a fixed PageSize.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.Paging
{
    using Dalvevio.Unity.NGUI.DataBinding;

    public interface IPagingViewModel<T>
    {
        IObservableCollection<T> ObservedCollection { set; }

        void Next();

        void Previous();

        IObservableCollection<T> Content { get; }

        IObservableValue<bool> HasNextPage { get; }

        IObservableValue<bool> HasPreviousPage { get; }

        IObservableValue<int> CurrentPage { get; }

        IObservableValue<int> TotalPages { get; }

        int PageSize { get; }
    }
}
