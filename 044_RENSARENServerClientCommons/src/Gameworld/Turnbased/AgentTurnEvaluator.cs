/*
 * Cycles turns through a fixed list of turn slots and lets agents be assigned to them or removed
 * from them. The slot order given to the constructor sets both the turn order and the player order
 * recorded in SlotAssignmentInfo. ProceedToNextSlot advances the current index, wrapping around,
 * and then raises OnTurnChanged; NextCommand and the one-argument SpawnAgent act on the current
 * slot.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AgentTurnEvaluator : IAgentTurnEvaluator
    {
        private readonly IManagedTurnSlot[] mSlots;
        private readonly SlotAssignmentInfo mSlotAssignmentInfo;

        private int mCurrentSlotIndex;
        private EventHandler<TurnChangedEventArgs> mOnTurnChangedDelegate;

        public AgentTurnEvaluator(IEnumerable<IManagedTurnSlot> turnSlots)
        {
            mSlots = turnSlots.ToArray();
            mSlotAssignmentInfo = new SlotAssignmentInfo(mSlots.Select(slot => slot.PlayerInfo.ID));
        }

        public ITurnSlot CurrentSlot
        {
            // Indexes the array directly, so at least one slot is needed.
            get { return mSlots[mCurrentSlotIndex]; }
        }

        public void SpawnAgent(Agent agent)
        {
            ((IManagedTurnSlot)CurrentSlot).AssignAgent(agent);
        }

        public void SpawnAgent(Agent agent, int slotIndex)
        {
            // Matches by slot ID, not by position in the array; Single throws if no slot, or more
            // than one, has that ID.
            mSlots.Single(s => s.ID == slotIndex).AssignAgent(agent);
        }

        public void ProceedToNextSlot()
        {
            var oldSlot = CurrentSlot;

            mCurrentSlotIndex++;
            // Wraps to the first slot: with three slots, index 2 goes to 3 and back to 0.
            if (mCurrentSlotIndex >= mSlots.Length)
                mCurrentSlotIndex = 0;

            // Raised after the index moves, so handlers get both the old slot and the now-current
            // slot.
            InvokeOnTurnChanged(new TurnChangedEventArgs(oldSlot, CurrentSlot));
        }

        public void DespawnAgent(Agent agent)
        {
            // Every slot is asked to remove the agent, so the caller need not know which slot
            // holds it.
            foreach (var s in mSlots)
                s.RemoveAgent(agent);
        }

        public void NextCommand()
        {
            mSlots[mCurrentSlotIndex].NextCommand();
        }

        private void InvokeOnTurnChanged(TurnChangedEventArgs args)
        {
            if (mOnTurnChangedDelegate != null)
                mOnTurnChangedDelegate(this, args);
        }

        public event EventHandler<TurnChangedEventArgs> OnTurnChanged
        {
            add { mOnTurnChangedDelegate += value; }
            remove { mOnTurnChangedDelegate -= value; }
        }

        public SlotAssignmentInfo SlotAssignmentInfo
        {
            get { return mSlotAssignmentInfo; }
        }
    }
}
