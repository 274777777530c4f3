namespace RENSAREN.Client.Visualization.Agents
{
    class TurnSlot : Interfaces.Visualization.Agents.ITurnSlot
    {
        public int Number
        {
            get;
            private set;
        }

        public ulong PlayerID
        {
            get;
            private set;
        }

        public TurnSlot(int index, ulong playerID)
        {
            // Numbers are one-based: index 0 gives Number 1, index 4 gives Number 5.
            Number = index + 1;
            PlayerID = playerID;
        }

        /// <summary>
        /// Only this assembly assigns the character; null leaves the slot empty.
        /// </summary>
        public Interfaces.Visualization.Agents.IVisualAgent Character
        {
            get;
            internal set;
        }

        /// <summary>
        /// Returns true if the unit is currently empty, i.e. it has no character
        /// tunred into it.
        /// </summary>
        public bool IsEmpty
        {
            get { return Character == null; }
        }

    }
}
