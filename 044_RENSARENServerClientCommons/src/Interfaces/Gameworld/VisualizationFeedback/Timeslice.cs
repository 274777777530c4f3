using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// Holds the time steps of one time key.
    /// </summary>
    public class Timeslice : IEnumerable<KeyValuePair<int, TimeStep>>
    {
        /// <summary>
        /// Maps keys to time steps.
        /// </summary>
        private readonly IDictionary<int, TimeStep> mInnerDictionary;

        /// <summary>
        /// The gameworld step is kept outside the keyed map, so enumerating the timeslice never
        /// includes it.
        /// </summary>
        private readonly TimeStep mGameworldTimeStep;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        public Timeslice()
        {
            mInnerDictionary = new Dictionary<int, TimeStep>(new AotCompatibleComparer<int>());
            mGameworldTimeStep = new TimeStep();
        }

        /// <summary>
        /// Gets the time step for a key; a missing key gets a new time step.
        /// </summary>
        public TimeStep this[int key]
        {
            // As with time keys, a read adds a new empty time step for a missing key.
            get
            {
                if (!mInnerDictionary.ContainsKey(key))
                    mInnerDictionary[key] = new TimeStep();

                return mInnerDictionary[key];
            }
        }

        /// <summary>
        /// Gets the game world time step.
        /// </summary>
        /// <value>The game world time step.</value>
        public TimeStep Gameworld
        {
            get { return mGameworldTimeStep; }
        }

        public IEnumerator<KeyValuePair<int, TimeStep>> GetEnumerator()
        {
            return mInnerDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gameworld effects always go to the single separate step, never to a keyed step.
        /// </summary>
        public void AddGameworldFeedback(AnEffectFeedback effectFeedback)
        {
            mGameworldTimeStep.AddEffectFeedback(effectFeedback);
        }
    }
}
