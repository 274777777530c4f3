using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;


namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    using Dalvevio.Core.Compatibility.AoT;

    /// <summary>
    /// Represents a mapping between time keys and timeslices.
    /// </summary>
    public class TimeKeysToTimeSlices : IEnumerable<KeyValuePair<int, Timeslice>>
    {
        /// <summary>
        /// Holds the timeslices.
        /// </summary>
        private readonly IDictionary<int, Timeslice> mInnerDictionary;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public TimeKeysToTimeSlices()
        {
            // The comparer comes from an AoT compatibility namespace, and it is used in place of
            // the default comparer for int keys.
            mInnerDictionary = new Dictionary<int, Timeslice>(new AotCompatibleComparer<int>());
        }

        /// <summary>
        /// Gets or sets the timeslice for a key; a missing key gets a new timeslice.
        /// </summary>
        public Timeslice this[int key]
        {
            get
            {
                // Reading a missing key inserts a new empty timeslice, so a plain read can add a
                // key to the map.
                if (!mInnerDictionary.ContainsKey(key))
                    mInnerDictionary[key] = new Timeslice();

                return mInnerDictionary[key];
            }

            // The setter replaces any existing timeslice for the key.
            set { mInnerDictionary[key] = value; }
        }

        /// <summary>
        /// The time keys.
        /// </summary>
        public ICollection<int> Keys
        {
            // Returns the live key collection, so adding or changing keys while enumerating it can
            // throw.
            get { return mInnerDictionary.Keys; }
        }

        public IEnumerator<KeyValuePair<int, Timeslice>> GetEnumerator()
        {
            // Enumeration order follows the dictionary, not sorted time keys; callers that need
            // ordered keys must sort them themselves.
            return mInnerDictionary.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
