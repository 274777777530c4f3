/*
 * Holds one page of profile items and keeps two flags in step with its item count: whether the
 * page still has room below the page size, and whether it is empty. Add and Remove are the only
 * methods that refresh the flags, so changes made through Content itself do not update them.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class PlayerProfilePageViewModel : IPlayerProfilePageViewModel
    {
        private readonly int mPageSize;

        private readonly IObservableCollection<object> mContent = new ObservableCollection<object>(new List<object>());

        /// <summary>
        /// Both flags start true, matching an empty page with a positive page size.
        /// </summary>
        private readonly IObservableVariable<bool> mHasRemainingSlots = new ObservableBool(true);
        private readonly IObservableVariable<bool> mIsEmpty = new ObservableBool(true);

        public PlayerProfilePageViewModel(int pageSize)
        {
            mPageSize = pageSize;
        }

        public IObservableValue<bool> HasRemainingSlots
        {
            get
            {
                return mHasRemainingSlots;
            }
        }

        public IObservableValue<bool> IsEmpty
        {
            get
            {
                return mIsEmpty;
            }
        }

        public IObservableCollection<object> Content
        {
            get
            {
                return mContent;
            }
        }

        public void Add(object item)
        {
            mContent.Add(item);

            UpdateProperties();
        }

        public void Remove(object item)
        {
            mContent.Remove(item);

            UpdateProperties();
        }

        private void UpdateProperties()
        {
            // With a page size of 3, the third Add sets this false; Add itself never refuses items
            // past the size.
            mHasRemainingSlots.Value = mContent.Count < mPageSize;
            mIsEmpty.Value = mContent.Count == 0;
        }
    }
}
