/*
 * Tracks one turn-order slot for the combat UI: which character it holds, whether the slot belongs
 * to the local player, and whether it is the active slot. Turn changes and entity despawns both
 * trigger UpdateSlotContent, which rereads the slot and the two injected callbacks. The
 * constructor sets only IsOwn, so the character and the active flag first appear after one of
 * those events. Dispose unsubscribes both handlers.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class TurnOrderSlotViewModel : ITurnOrderSlotViewModel
    {
        private readonly IVisualEntityManager mEntityManager;
        private readonly ITurnSlot mSlot;
        /// <summary>
        /// Shared map from scene entities to their view models; it must hold every character a
        /// non-empty slot can contain, since the dictionary indexer throws on a missing key.
        /// </summary>
        private readonly IDictionary<IVisualEntity, ICharacterViewModel> mCharacterLookup;
        private readonly ObservableCharacterViewModel mCurrentCharacter;
        /// <summary>
        /// The entity last shown, used to skip reassigning CurrentCharacter when the slot's content
        /// has not changed.
        /// </summary>
        private IVisualEntity mCurrentEntry;
        private readonly IObservableVariable<bool> mIsActive = new ObservableBool();
        private readonly Func<ulong, bool> mGetIsOwn;
        private readonly ObservableBool mIsOwn;
        private readonly Func<ITurnSlot, bool> mIsSlotActive;

        public TurnOrderSlotViewModel(IVisualEntityManager entityManager, ITurnSlot slot, IDictionary<IVisualEntity, ICharacterViewModel> characterLookup, Func<ulong, bool> getIsOwn, Func<ITurnSlot, bool> isSlotActive)
        {
            mEntityManager = entityManager;
            mSlot = slot;
            mCharacterLookup = characterLookup;
            mGetIsOwn = getIsOwn;
            mIsSlotActive = isSlotActive;
            mIsOwn = new ObservableBool(getIsOwn(mSlot.PlayerID));
            mCurrentCharacter = new ObservableCharacterViewModel();
            mEntityManager.TurnSlots.OnTurnChanged += OnTurnChanged;
            mEntityManager.OnEntityDespawned += OnEntityDespawned;
        }

        private void OnEntityDespawned(object sender, VisualEntityDespawnedEventArgs e)
        {
            UpdateSlotContent();
        }

        private void OnTurnChanged(object sender, EventArgs e)
        {
            UpdateSlotContent();
        }

        private void UpdateSlotContent()
        {
            mIsOwn.Value = mGetIsOwn(mSlot.PlayerID);
            mIsActive.Value = mIsSlotActive(mSlot);
            // Ownership and the active flag are recomputed on every event; only the character is
            // guarded by the cached entry.
            if (mCurrentEntry != mSlot.Character)
            {
                if (!mSlot.IsEmpty)
                    mCurrentCharacter.Value = mCharacterLookup[mSlot.Character];
                else
                    mCurrentCharacter.Value = null;
                mCurrentEntry = mSlot.Character;
            }
        }

        public IObservableValue<ICharacterViewModel> CurrentCharacter { get { return mCurrentCharacter; } }
        public IObservableValue<bool> IsOwn { get { return mIsOwn; } }
        public IObservableValue<bool> IsActive { get { return mIsActive; } }

        public void Dispose()
        {
            mEntityManager.OnEntityDespawned -= OnEntityDespawned;
            mEntityManager.TurnSlots.OnTurnChanged -= OnTurnChanged;
        }
    }
}
