/*
 * Drives the loadout screen by joining two asynchronous results, the content pool finishing
 * loading and the loadout fill-up service completing, which can arrive in either order. Once both
 * have arrived, the loadout filler is initialized with the pool and its ship, champions and aether
 * shells are published as a new SelectedLoadoutViewModel through an observable. Opening the screen
 * starts matchmaking, closing aborts matchmaking and then returns to the world map, and starting a
 * match only signals that the client is ready.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout
{
    public class LoadoutScreenViewModel : ILoadoutScreenViewModel
    {
        private readonly Action mClientIsReady;
        private readonly Action mBackToWorldmap;
        private readonly Action mStartMatchmaking;
        private readonly Action mAbortMatchmaking;
        private readonly ILoadoutFiller mLoadoutFiller;
        private readonly IObservableVariable<ISelectedLoadoutViewModel> mSelectedLoadout = new ObservableSelectedLoadoutViewModel();
        /// <summary>
        /// These two flags form the join: each completion handler sets its own flag and then tries
        /// the update.
        /// </summary>
        private bool mItemShopDataReceived;
        private bool mLoadoutFilledUp;

        public IObservableValue<ISelectedLoadoutViewModel> SelectedLoadout
        {
            get { return mSelectedLoadout; }
        }

        public IContentViewModelPool ContentViewModelPool { get; private set; }

        public LoadoutScreenViewModel(Action clientIsReady, Action backToWorldmap,
            IContentViewModelPool contentViewModelPool,
            Action startMatchmaking, Action abortMatchmaking, ILoadoutFillupService loadoutFillupService,
            ILoadoutFiller loadoutFiller, bool leagueUnlocked,
            IObservableValue<bool> tutorialFinished, PaymentModelConfig paymentModelConfig)
        {
            mClientIsReady = clientIsReady;
            mBackToWorldmap = backToWorldmap;
            mStartMatchmaking = startMatchmaking;
            ContentViewModelPool = contentViewModelPool;
            mAbortMatchmaking = abortMatchmaking;
            mLoadoutFiller = loadoutFiller;
            // The loaded result is ignored; only the completion matters.
            ContentViewModelPool.Loaded.Then(unknown => OnItemshopDataReceived());
            // tutorialFinished is read once here, so later changes to it do not trigger another
            // fill-up.
            loadoutFillupService.FillupLoadout(tutorialFinished.Value).Then(OnLoadoutFilledUpReceived);
        }

        private void OnItemshopDataReceived()
        {
            mItemShopDataReceived = true;
            UpdateLoadoutAndInventory();
        }

        /// <summary>
        /// The promise's value is not inspected; any completion counts as filled up.
        /// </summary>
        private void OnLoadoutFilledUpReceived(IPromise<bool> promise)
        {
            mLoadoutFilledUp = true;
            UpdateLoadoutAndInventory();
        }

        public void OnOpened()
        {
            mStartMatchmaking.Invoke();
        }

        private void UpdateLoadoutAndInventory()
        {
            // Returns until both results are in, so if either never completes, SelectedLoadout
            // keeps its initial value.
            if (!mItemShopDataReceived || !mLoadoutFilledUp) return;
            // Initialize runs before the getters below, which build the loadout from the pool.
            mLoadoutFiller.Initialize(ContentViewModelPool);
            mSelectedLoadout.Value = new SelectedLoadoutViewModel(
                mLoadoutFiller.GetShip(),
                mLoadoutFiller.GetChampions(),
                mLoadoutFiller.GetAetherShells()
            );
        }

        public void OnClosed()
        {
            // Matchmaking is aborted before control returns to the world map.
            mAbortMatchmaking.Invoke();
            mBackToWorldmap.Invoke();
        }

        public void StartMatchWithCurrentLoadout()
        {
            mClientIsReady.Invoke();
        }

        public void BackToWorldMap()
        {
            OnClosed();
        }

        public void Dispose()
        {
            // Disposes the pool that was passed in through the constructor.
            ContentViewModelPool.Dispose();
        }
    }
}
