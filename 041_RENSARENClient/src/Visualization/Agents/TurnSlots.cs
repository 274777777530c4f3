/*
 * Keeps a fixed round-robin order of turn slots, each pairing a slot index with a player ID and an
 * optional visual character. The constructor builds the slot list once. StartNextTurn advances a
 * shared current index, wrapping to zero, and notifies OnTurnChanged subscribers. CurrentSlot and
 * NextSlots both read that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.Client.Visualization.Agents
{
    using ITurnSlot = RENSAREN.Client.Interfaces.Visualization.Agents.ITurnSlot;
    internal class TurnSlots : ITurnSlots
    {
        #region Instance fields

        private readonly TurnSlot[] mTurnSlots;
        private EventHandler mOnTurnChanged;
        /// <summary>
        /// -1 means no turn has started yet, and readers then treat slot 0 as current.
        /// </summary>
        private int mCurrentSlotIndex = -1;

        #endregion

        #region Constructor

        public TurnSlots(SlotAssignmentInfo slotAssignmentInfo)
        {
            mTurnSlots = new TurnSlot[slotAssignmentInfo.Count];
            // PlayerIDs must yield at least Count IDs, since slot i takes ids[i].
            ulong[] ids = slotAssignmentInfo.PlayerIDs.ToArray();
            for (int i = 0; i < mTurnSlots.Length; i++)
                mTurnSlots[i] = new TurnSlot(i, ids[i]);
        }

        #endregion

        #region Instance properties

        public int Count
        {
            get { return mTurnSlots.Length; }
        }

        public ITurnSlot this[int index]
        {
            get { return mTurnSlots[index]; }
        }

        public ITurnSlot CurrentSlot
        {
            get { return CurrentTurnSlot; }
        }

        public IEnumerable<ITurnSlot> NextSlots
        {
            get
            {
                // Yields every slot except the current one, in turn order after it and wrapping
                // around: with 4 slots and current index 2, it yields 3, 0, 1.
                var step = mCurrentSlotIndex != -1 ? mCurrentSlotIndex : 0;
                for (int i = 0; i < mTurnSlots.Length - 1; i++)
                {
                    yield return mTurnSlots[(i + step + 1) % mTurnSlots.Length];
                }
            }
        }

        private TurnSlot CurrentTurnSlot
        {
            get { return mTurnSlots[mCurrentSlotIndex != -1 ? mCurrentSlotIndex : 0]; }
        }

        #endregion

        public void AssignCharacter(IVisualAgent visualAgent, int turnSlot)
        {
            // Replaces any character already held by that slot.
            mTurnSlots[turnSlot].Character = visualAgent;
        }

        public void StartNextTurn()
        {
            // The first call moves from -1 to 0, so slot 0 gets the first turn.
            mCurrentSlotIndex++;
            if (mCurrentSlotIndex >= mTurnSlots.Length)
                mCurrentSlotIndex = 0;
            if (mOnTurnChanged != null)
                mOnTurnChanged(this, EventArgs.Empty);
        }

        public event EventHandler OnTurnChanged
        {
            add { mOnTurnChanged += value; }
            remove { mOnTurnChanged -= value; }
        }
        
        public void RemoveCharacter(IVisualAgent agent)
        {
            // First throws if no slot holds this agent, matching by reference.
            var slot = mTurnSlots.First(slot1 => slot1.Character == agent);
            slot.Character = null;
        }
    }
}
