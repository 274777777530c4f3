/*
 * Null-object effect feedback shared through one static instance: every query yields an empty
 * sequence, so callers can iterate it without checking for null.
 */
using System;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// The empty effectFeedback will return the same data for all possible matchIds.
    /// </summary>
    public partial class EmptyEffectFeedback : IEffectFeedback, IVisualActivityParameterSource
    {
        /// <summary>
        /// Private, so code outside the class reaches the object only through Instance.
        /// </summary>
        private EmptyEffectFeedback()
        {
        }

        // Singleton implementation.
        public static IEffectFeedback Instance = new EmptyEffectFeedback();

        public IEnumerable<int> GetAllTimeKeys()
        {
            yield break;
        }

        public TimeKeysToTimeSlices TimeKeysToTimeSlices
        {
            // Returns a fresh empty mapping on each get, so entries created through its indexer
            // are not kept for the next read.
            get { return new TimeKeysToTimeSlices(); }
        }

        public IEnumerable<int> GetSourceTeamAgentIds()
        {
            yield break;
        }

        public IEnumerable<int> GetAllInvolvedAgentIDs()
        {
            yield break;
        }

        public IEnumerable<int> GetAllAgentIDs(Func<AnEffectFeedback, bool> query)
        {
            // The query is never invoked; yield break ends the iterator at once, as in the other
            // getters.
            yield break;
        }
    }
}
