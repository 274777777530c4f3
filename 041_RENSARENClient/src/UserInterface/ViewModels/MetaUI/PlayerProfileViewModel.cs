/*
 * Exposes the pool's master image view models through a paging view model, forwarding content, the
 * page flags and next/previous navigation to it. The constructor wraps the master images in a
 * converter collection typed as object and hands it to the pager. Dispose releases both that
 * converter and the content view model pool, so this object owns the pool it is given.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.Paging;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class PlayerProfileViewModel : IPlayerProfileViewModel
    {
        private readonly IPagingViewModel<object> mPagingViewModel;
        private readonly IContentViewModelPool mContentViewModelPool;
        private IObservableCollection<object> mCachedConverter = null;

        public PlayerProfileViewModel(IPagingViewModel<object> pagingViewModel, IContentViewModelPool contentViewModelPool)
        {
            mPagingViewModel = pagingViewModel;
            mContentViewModelPool = contentViewModelPool;

            this.OpenMasterImages();
        }

        public IObservableCollection<object> Content
        {
            get { return mPagingViewModel.Content; }
        }

        public IObservableValue<bool> HasNextPage
        {
            get { return mPagingViewModel.HasNextPage; }
        }

        public IObservableValue<bool> HasPreviousPage
        {
            get { return mPagingViewModel.HasPreviousPage; }
        }

        private void OpenMasterImages()
        {
            // Disposes any earlier converter before replacing it, so repeated calls do not leave
            // an older converter undisposed.
            if (mCachedConverter != null)
                mCachedConverter.Dispose();

            // The chained assignment keeps the cached reference and the pager's collection on the
            // same instance.
            mPagingViewModel.ObservedCollection = mCachedConverter =
                new ConverterObservableCollection<IMasterImageContentViewModel, object>(mContentViewModelPool.MasterImages.ViewModels);
        }

        public void NextPage()
        {
            mPagingViewModel.Next();
        }

        public void PreviousPage()
        {
            mPagingViewModel.Previous();
        }

        public void Dispose()
        {
            mContentViewModelPool.Dispose();
            if (mCachedConverter != null)
                mCachedConverter.Dispose();
        }
    }
}
