/*
 * Carries the previous and current turn slot for a turn-change event; both are fixed at
 * construction and cannot be changed afterwards.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    public class TurnChangedEventArgs : EventArgs
    {
        public ITurnSlot PreviousSlot { get; private set; }
        public ITurnSlot CurrentSlot { get; private set; }

        public TurnChangedEventArgs(ITurnSlot previousSlot, ITurnSlot currentSlot)
        {
            PreviousSlot = previousSlot;
            CurrentSlot = currentSlot;
        }
    }
}
