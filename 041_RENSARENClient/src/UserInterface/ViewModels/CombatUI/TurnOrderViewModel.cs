/*
 * Presents the combat turn order for binding: one slot view model per turn slot, an observable
 * flag for whether the current turn is the local side's, and running turn counters. The
 * constructor builds the slots and subscribes to the turn-changed event. Each event re-reads the
 * current slot's owner and increments the counters. Dispose detaches that handler and releases the
 * slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;



namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{

    public class TurnOrderViewModel : ITurnOrderViewModel, IDisposable
    {

        private readonly ITurnSlots mTurnSlots;
        private readonly TurnOrderSlotViewModel[] mSlots;


        private readonly ObservableBool mIsOwn;
        /// <summary>
        /// Decides from a player ID whether that player counts as own; the same delegate is handed
        /// to every slot view model.
        /// </summary>
        private readonly Func<ulong, bool> mGetIsOwn;

        /// <summary>
        /// Both counters start at zero and advance only on turn changes, so the turn that is
        /// current at construction is never counted.
        /// </summary>
        private readonly IObservableVariable<int> mOwnTurnCount = new ObservableInt(0);
        private readonly IObservableVariable<int> mTotalTurnCount = new ObservableInt(0);


        public TurnOrderViewModel(IVisualEntityManager entityManager, IDictionary<IVisualEntity, ICharacterViewModel> characterLookup, Func<ulong, bool> getIsOwn)
        {
            mGetIsOwn = getIsOwn;

            mTurnSlots = entityManager.TurnSlots;
            mSlots = new TurnOrderSlotViewModel[mTurnSlots.Count];
            for (int i = 0; i < mSlots.Length; i++)
                this.mSlots[i] = new TurnOrderSlotViewModel(entityManager, mTurnSlots[i], characterLookup, getIsOwn, IsSlotActive);

            mIsOwn = new ObservableBool(getIsOwn(mTurnSlots.CurrentSlot.PlayerID));
            mTurnSlots.OnTurnChanged += OnTurnChanged;
        }


        public IObservableVariable<int> OwnTurnCount
        {
            get { return mOwnTurnCount; }
        }

        public IObservableVariable<int> TotalTurnCount
        {
            get { return mTotalTurnCount; }
        }


        private bool IsSlotActive(ITurnSlot slot)
        {
            // Reference comparison: true only for the exact slot object that is current.
            return slot == mTurnSlots.CurrentSlot;
        }

        private void OnTurnChanged(object sender, EventArgs e)
        {
            UpdateCurrentSlotValues();
        }


        private void UpdateCurrentSlotValues()
        {
            bool own = mGetIsOwn(mTurnSlots.CurrentSlot.PlayerID);
            mIsOwn.Value = own;

            // Example: three turn changes where only the second lands on an own slot give
            // TotalTurnCount 3 and OwnTurnCount 1.
            mTotalTurnCount.Value++;
            if (own) {
                mOwnTurnCount.Value++;
            }
        }


        #region ITurnOrderViewModel implementation

        public ITurnOrderSlotViewModel[] Slots
        {
            get { return mSlots; }
        }

        public IObservableValue<bool> IsOwn
        {
            get { return mIsOwn; }
        }

        public bool IsCurrentSlotEmpty
        {
            // Read live on each access rather than observed, so bound views are not notified when
            // it changes.
            get { return mTurnSlots.CurrentSlot.IsEmpty; }
        }

        #endregion


        public void Dispose()
        {
            this.mTurnSlots.OnTurnChanged -= OnTurnChanged;
            this.mSlots.DisposeAll();
        }
    }

}
