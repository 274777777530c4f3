/*
 * Collects forced movements grouped by an integer time key, creating the list for each time on its
 * first Add. A settable flag records a stopped-early outcome.
 */
using Dalvevio.Core.Compatibility.AoT;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class ForcedMovementResult
    {
        private readonly IDictionary<int, ICollection<IForcedMovement>> mForcedMovementDictionary;

        public bool HasStoppedPrematurely { get; set; }

        public ForcedMovementResult()
        {
            mForcedMovementDictionary = new Dictionary<int, ICollection<IForcedMovement>>(new AotCompatibleComparer<int>());
        }

        public void Add(int time, IForcedMovement forcedMovement)
        {
            if (!mForcedMovementDictionary.ContainsKey(time)) mForcedMovementDictionary[time] = new List<IForcedMovement>();
            mForcedMovementDictionary[time].Add(forcedMovement);
        }

        /// <summary>
        /// Returns the internal dictionary itself, so changes made through it affect this result.
        /// </summary>
        public IDictionary<int, ICollection<IForcedMovement>> Results
        {
            get
            {
                return mForcedMovementDictionary;
            }
        }
    }
}
