/*
 * Holds the shop screen's state: the items listed for the selected category, one active flag per
 * category tab, and a translated title. When the content pool's Loaded promise resolves, the ship
 * category opens. Each Open method clears the list, refills it with the pool's view models sorted
 * by Sorting.ShopData, sets exactly one category flag to true and updates the title. The scene
 * disposes the pool itself, so it owns the pool.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Shop;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Shop
{
    public class ShopSceneViewModel : IShopSceneViewModel
    {
        private readonly IContentViewModelPool mViewModelPool;
        private readonly IObservableCollection<IContentViewModel> mCurrentContent = new ObservableCollection<IContentViewModel>(new List<IContentViewModel>());
        private readonly IObservableVariable<bool> mIsCharacterCategoryActive = new ObservableBool();
        private readonly IObservableVariable<bool> mIsShellCategoryActive = new ObservableBool();
        private readonly IObservableVariable<bool> mIsShipCategoryActive = new ObservableBool();
        private readonly IObservableVariable<string> mTitle = new ObservableString(string.Empty);

        public ShopSceneViewModel(IContentViewModelPool viewModelPool)
        {
            mViewModelPool = viewModelPool;
            // Ships are the default category once the pool has finished loading.
            mViewModelPool.Loaded.Then(p => OpenShips());
        }

        public IObservableVariable<bool> IsShipCategoryActive => mIsShipCategoryActive;

        public IObservableVariable<bool> IsCharacterCategoryActive => mIsCharacterCategoryActive;
        public IObservableVariable<bool> IsShellCategoryActive => mIsShellCategoryActive;

        public IObservableCollection<IContentViewModel> CurrentContent => mCurrentContent;

        public IObservableValue<string> Title => mTitle;

        public void OpenShips()
        {
            // Clearing first replaces the listing instead of adding to it.
            mCurrentContent.Clear();
            // ToList makes a new list, so the in-place sort does not reorder the pool's own
            // collection.
            List<IShipContentViewModel> viewModels = mViewModelPool.Ships.ViewModels.ToList();
            viewModels.Sort(Sorting.ShopData<IShipContentViewModel>);
            foreach (IShipContentViewModel viewModel in viewModels)
                mCurrentContent.Add(viewModel);
            mIsShipCategoryActive.Value = true;
            // This method and OpenCharacters both set the shell flag to false.
            mIsCharacterCategoryActive.Value = false;
            mIsShellCategoryActive.Value = false;
            mTitle.Value = LocalizationManager.Instance.TranslateText("ShipShop_Title");
        }

        public void OpenCharacters()
        {
            mCurrentContent.Clear();
            List<ICharacterContentViewModel> viewModels = mViewModelPool.Characters.ViewModels.ToList();
            viewModels.Sort(Sorting.ShopData<ICharacterContentViewModel>);
            foreach (ICharacterContentViewModel viewModel in viewModels)
                mCurrentContent.Add(viewModel);
            mIsShipCategoryActive.Value = false;
            mIsCharacterCategoryActive.Value = true;
            mIsShellCategoryActive.Value = false;
            mTitle.Value = LocalizationManager.Instance.TranslateText("ChampionShop_Title");
        }

        /// <summary>
        /// Disposes the shared pool, so the pool must not be used after this scene is gone.
        /// </summary>
        public void Dispose()
        {
            mViewModelPool.Dispose();
        }
    }
}
