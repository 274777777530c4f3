namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// The parameter side of the empty feedback: no source agent, no main target, and no agents or
    /// cores involved.
    /// </summary>
    public partial class EmptyEffectFeedback
    {
        /// <summary>
        /// Stands for "no agent"; agent ids are never negative.
        /// </summary>
        private const int NoAgentId = -1;

        private static readonly int[] sNoAgents = new int[0];

        /// <summary>
        /// There are no time keys, so every key gives a new empty timeslice, as a missing key does
        /// in TimeKeysToTimeSlices.
        /// </summary>
        public Timeslice GetTimedStepsForTimeKey(int key)
        {
            return new Timeslice();
        }

        public int Source
        {
            get { return NoAgentId; }
        }

        public int? MainTarget
        {
            get { return null; }
        }

        public int[] AllCores
        {
            get { return sNoAgents; }
        }

        public int[] AllAgents
        {
            get { return sNoAgents; }
        }
    }
}
