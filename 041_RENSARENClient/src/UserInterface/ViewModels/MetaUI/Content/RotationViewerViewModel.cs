/*
 * Works out which characters join and which leave the free rotation, once the content view model
 * pool has loaded, and wraps each in an item view model. Joining ids come from the current
 * rotation items. Leaving ids come from the last rotation, or, right after the tutorial, from
 * every character available in the tutorial. Ids found in both lists and characters the player
 * already owns are dropped before the queues are filled. Both queue properties throw until that
 * work finishes, so callers wait on the promise from IsReady first. Dispose disposes the shared
 * pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared.DataTransferObjects;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class RotationViewerViewModel: IRotationViewerViewModel, IDisposable
	{
		private readonly Queue<IRotationJoinItemViewModel> mJoiningContentViewModels;
		private readonly Queue<IRotationLeaveItemViewModel> mLeavingContentViewModels;
		
		private readonly IStaticData mStaticData;
		private readonly string mAccountHash;
		private readonly Promise<bool> mReadyPromise;

		public IRotationScoreService ScoreService { get; private set; }
		public IContentViewModelPool ContentViewModelPool { get; private set; }
		/// <summary>
		/// Set only by Ready, after both queues are filled; it guards the queue getters.
		/// </summary>
		private bool mReady;
		public Queue<IRotationJoinItemViewModel> JoiningRotationItemViewModels
		{
			get
			{
				if( !mReady )
					throw new InvalidOperationException( "RotationViewerViewModel not ready!" );
				
				return mJoiningContentViewModels;
			}
		}
		
		public Queue<IRotationLeaveItemViewModel> LeavingRotationItemViewModels
		{
			get
			{
				if( !mReady )
					throw new InvalidOperationException( "RotationViewerViewModel not ready!" );
				
				return mLeavingContentViewModels;
			}
		}

		public IPromise<bool> IsReady()
		{
			return mReadyPromise;
		}
		
		public RotationViewerViewModel( RotationInformationDto rotationInformationDto, IRotationScoreService scoreService, IContentViewModelPool contentViewModelPool, IStaticData staticData, string accountHash, bool firstRotationAfterTutorial )
		{
			mStaticData = staticData;
			mAccountHash = accountHash;
			ScoreService = scoreService;
			ContentViewModelPool = contentViewModelPool;
			mReadyPromise = new Promise<bool>();	
			mLeavingContentViewModels = new Queue<IRotationLeaveItemViewModel>();
			mJoiningContentViewModels = new Queue<IRotationJoinItemViewModel>();
			// The work is deferred until the pool has loaded, because character view models are
			// looked up from it; the DTO and the flag are captured for that later call.
			ContentViewModelPool.Loaded.Then((p) => OnContentViewModelPoolLoaded(rotationInformationDto, firstRotationAfterTutorial));
		}
				
		private void OnContentViewModelPoolLoaded(RotationInformationDto rotationInformationDto, bool firstRotationAfterTutorial)
		{
			// added calculation is not enough because if people bought stuff, they'll be removed from "new"
			// if the player got a lot of stuff, then his favorite character might be missing
			// so we include the last rotation if the player is not in the tutorial
			var joiningChampionIDs = new List<ulong>();
			var leavingChampionIDs = new List<ulong>();
			rotationInformationDto.CurrentItems.Apply(i => joiningChampionIDs.Add(ulong.Parse(i.Identifier)));
			if(firstRotationAfterTutorial)
				ContentViewModelPool.Characters.ViewModels.Where( a => a.IsAvailableInTutorial).Apply(i => leavingChampionIDs.Add(i.GameLogicId));
			else
				rotationInformationDto.LastItems.Apply(i => leavingChampionIDs.Add(ulong.Parse(i.Identifier)));
			
			// No change
			foreach(var id in joiningChampionIDs.ToList().Where(leavingChampionIDs.Contains))
			{
				joiningChampionIDs.Remove(id);
				leavingChampionIDs.Remove(id);
			}
			
			// Don't display already owned stuff
			joiningChampionIDs.RemoveAll(r => ContentViewModelPool.Characters.Get(r).IsOwned.Value);
			leavingChampionIDs.RemoveAll(r => ContentViewModelPool.Characters.Get(r).IsOwned.Value);
			
			joiningChampionIDs.Apply(j =>
			{
				var viewModel = GetContentViewModel( j );
				
				var joinViewModel = new RotationJoinItemViewModel(viewModel);
				mJoiningContentViewModels.Enqueue(joinViewModel);
			});
				
			leavingChampionIDs.Apply(l =>
			{
				var viewModel = GetContentViewModel( l );
				
				// Each leaving item starts its own score request through the shared score service
				// and account hash.
				var leaveViewModel = new RotationLeaveItemViewModel(viewModel, mStaticData, StaticGameData.Instance,ScoreService, mAccountHash );
				mLeavingContentViewModels.Enqueue(leaveViewModel);
			});
			
			Ready();
		}
		
		private IContentViewModel GetContentViewModel(ulong championId)
		{
			return ContentViewModelPool.Characters.Get( championId );
		}
		

		private void Ready()
		{
			mReady = true;
			// The flag is set before the promise resolves, so callbacks on IsReady can already
			// read the queues.
			mReadyPromise.Set( mReady );
		}

		public void Dispose()
		{
			ContentViewModelPool.Dispose();
		}
	}
}
