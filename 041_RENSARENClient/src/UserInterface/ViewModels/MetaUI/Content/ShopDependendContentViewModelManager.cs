/*
 * Builds one view model per static data entry, once the item shop's items promise resolves,
 * pairing each entry with the shop item whose identifier matches its id. Shop identifiers are
 * parsed as ulong into a lookup, and entries with no matching shop item pass a null shop item to
 * the factory. Until the promise resolves, the observable collection stays empty and Loaded is
 * unresolved. On failure only an error is logged and Loaded is not set.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using System.Linq;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class ShopDependendContentViewModelManager<TData, TViewModel>: IContentViewModelManager<TViewModel>
		where TData: class
		where TViewModel: class, IContentViewModel
	{
		private readonly IObservableCollection<TViewModel> mViewModels = new ObservableCollection<TViewModel>( new List<TViewModel>()  );
		private readonly Promise<Nothing> mLoaded = new Promise<Nothing>();

		private readonly IItemShopViewModel mItemShop;
		private readonly IEnumerable<TData> mAvailableData;
		private readonly Func<TData, ulong> mGetId;
		private readonly Func<TData, IShopItemViewModel, TViewModel> mCreateViewModel;

		public ShopDependendContentViewModelManager( IItemShopViewModel itemShop, IEnumerable<TData> availableData, Func<TData, ulong> getId, Func<TData, IShopItemViewModel, TViewModel> createViewModel )
		{
			mItemShop = itemShop;
			mAvailableData = availableData;
			mGetId = getId;
			mCreateViewModel = createViewModel;

			mItemShop.Items
				.Then( OnCreateContent )
				.OnError( HandleError );
		}

		private void HandleError( IPromise<IEnumerable<IShopItemViewModel>> result )
		{
			Logger.Error( "Error while loading {0} shop: {1}", typeof( TViewModel ).Name, result.Error );
		}

		private void OnCreateContent(IPromise<IEnumerable<IShopItemViewModel>> shopItems)
		{
			// ToDictionary throws if two shop items share an identifier, and ulong.Parse throws on
			// a non-numeric one.
			var lookup = shopItems.Value.ToDictionary(
				v => ulong.Parse( v.Identifier ),
				new AotCompatibleComparer<ulong>() );
			
			// Replaces the whole collection in one assignment, keeping the order of the available
			// data.
			mViewModels.Collection = mAvailableData
				.Select( d => ConvertToViewModel( d, lookup ) )
				.ToList();
			
			mLoaded.Set( new Nothing() );
		}

		private TViewModel ConvertToViewModel(TData data, Dictionary<ulong, IShopItemViewModel> lookup)
		{
			IShopItemViewModel shopItem;
			var id = mGetId( data );
			lookup.TryGetValue( id, out shopItem );

			return mCreateViewModel( data, shopItem );
		}

		public IObservableCollection<TViewModel> ViewModels
		{
			get
			{
				return mViewModels;
			}
		}

		public IPromise<Nothing> Loaded
		{
			get
			{
				return mLoaded;
			}
		}

		public TViewModel Get( ulong id )
		{
			// SingleOrDefault returns null when no view model has the id and throws when more than
			// one does.
			return mViewModels.SingleOrDefault( v => v.GameLogicId == id );
		}
	}
}
