/*
 * Holds content view models built eagerly from a fixed data set, one per item via the creator and
 * optionally kept sorted by a comparer. It reports itself as loaded immediately, and lookups
 * search the collection by game-logic id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class StaticDataContentViewModelManager<TData, TViewModel> : IContentViewModelManager<TViewModel> where TViewModel : class, IContentViewModel
    {
        private readonly IObservableCollection<TViewModel> mViewModels = new ObservableCollection<TViewModel>(new List<TViewModel>());

        /// <summary>
        /// Static per closed generic type and completed in the static constructor, so Loaded is
        /// already resolved for every instance.
        /// </summary>
        private static readonly Promise<Nothing> sPromise = new Promise<Dalvevio.Core.Compatibility.Promises.Nothing>();
        static StaticDataContentViewModelManager()
        {
            sPromise.Set(new Nothing());
        }

        public StaticDataContentViewModelManager(IEnumerable<TData> data, Func<TData, TViewModel> creator)
        {
            foreach (var d in data)
            {
                mViewModels.Add(creator(d));
            }
        }

        public StaticDataContentViewModelManager(IEnumerable<TData> data, Func<TData, TViewModel> creator, IComparer<TViewModel> comparer)
        {
            // Replaces the unsorted collection from the field initializer with a sorted one.
            mViewModels = new SortedObservableCollection<TViewModel>(data.Select(creator).ToList(), comparer);
        }

        public IObservableCollection<TViewModel> ViewModels
        {
            get { return mViewModels; }
        }

        public IPromise<Nothing> Loaded
        {
            get { return sPromise; }
        }

        public TViewModel Get(ulong id)
        {
            // SingleOrDefault returns null when no view model has the id and throws if more than
            // one does.
            return mViewModels.SingleOrDefault(v => v.GameLogicId == id);
        }
    }
}
