/*
 * Holds the entries that providers add for a timeline and the visual parameters given at
 * construction. Get finds entries by type, and TryGetParameter reads named parameters only when
 * their stored value has the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext
{
    public class TimelineCalculationContext : ITimelineCalculationContext
    {
        /// <summary>
        /// Kept in insertion order, which Get relies on to pick the earliest match.
        /// </summary>
        private readonly List<Object> mEntries = new List<Object>();
        /// <summary>
        /// May be null; TryGetParameter then reports every name as missing.
        /// </summary>
        private readonly Dictionary<string, Object> mVisualParameters;

        public TimelineCalculationContext(Dictionary<string, Object> visualParameters)
        {
            mVisualParameters = visualParameters;
        }

        public void Add(Object entry)
        {
            mEntries.Add(entry);
        }

        /// <summary>
        /// Returns the first entry assignable to T in insertion order, or default(T) if none
        /// matches.
        /// </summary>
        public T Get<T>()
        {
            // OfType skips null entries, so adding null never makes Get return it.
            var found = mEntries.OfType<T>();
            return found.FirstOrDefault();
        }

        /// <summary>
        /// Succeeds only if the name exists and its value is of type T; a stored int 5 asked for as
        /// float returns false with value 0.
        /// </summary>
        public bool TryGetParameter<T>(string name, out T value)
        {
            if (mVisualParameters == null)
            {
                value = default(T);
                return false;
            }

            Object object_;
            if (!mVisualParameters.TryGetValue(name, out object_))
            {
                value = default(T);
                return false;
            }

            // A stored null fails this is-test, so a parameter present with a null value is
            // reported as not found.
            if (object_ is T)
            {
                value = (T) object_;
                return true;
            }
            else
            {
                value = default(T);
                return false;
            }
        }
    }
}
