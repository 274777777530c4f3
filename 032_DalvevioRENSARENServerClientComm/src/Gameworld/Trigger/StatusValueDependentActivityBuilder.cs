/*
 * Fluent builder for a StatusValueDependentActivity. Scalar With calls write straight into one
 * result object, while context entries gather in two dictionaries that Build turns into the
 * result's arrays. Each With method returns the builder for chaining, and a repeated key logs a
 * warning with the last value winning.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    public class StatusValueDependentActivityBuilder
    {
        /// <summary>
        /// One instance for the builder's lifetime: every Build returns this same object, so With
        /// calls made after Build also change an already-returned result.
        /// </summary>
        private readonly StatusValueDependentActivity mResult;

        private readonly Dictionary<string, float> mContextEntries = new Dictionary<string, float>(new AotCompatibleComparer<string>());
        private readonly Dictionary<string, string> mStringContextEntries = new Dictionary<string, string>(new AotCompatibleComparer<string>());

        public StatusValueDependentActivityBuilder()
        {
            mResult = new StatusValueDependentActivity();
        }

        public StatusValueDependentActivity Build()
        {
            // Rebuilds both arrays from the dictionaries on each call; entry order follows
            // dictionary enumeration, and an empty dictionary gives an empty array.
            mResult.Context = mContextEntries.Select(kvp => new TriggerActivityContextFloatEntry{ Id = kvp.Key, Value = kvp.Value}).ToArray();
            mResult.StringContext = mStringContextEntries.Select(kvp => new TriggerActivityContextStringEntry { Id = kvp.Key, Value = kvp.Value }).ToArray();
            return mResult;
        }

        public StatusValueDependentActivityBuilder WithActivityId(ulong id)
        {
            mResult.ActivityId = id;
            return this;
        }

        public StatusValueDependentActivityBuilder WithStatusValueId(int id)
        {
            mResult.StatusValue = id;
            return this;
        }

        public StatusValueDependentActivityBuilder WithTreshold(int value)
        {
            mResult.Treshold = value;
            return this;
        }

        public StatusValueDependentActivityBuilder WithContext(string identifier, float value)
        {
            if (mContextEntries.ContainsKey(identifier))
            {
                Logger.Default.Warning("StatusValueDependentActivityBuilder.WithContext(float): Key {0} is already present and value will be overwritten.", identifier);
            }
            // Indexer assignment instead of Add, so a duplicate key replaces the old value rather
            // than throwing.
            mContextEntries[identifier] = value;
            return this;
        }

        public StatusValueDependentActivityBuilder WithContext(Dictionary<string,float> contextEntries)
        {
            // Adds each pair through the single-entry overload, so clashes with earlier entries
            // are warned about and overwritten; a null dictionary throws.
            contextEntries.Keys.Apply(a => WithContext(a, contextEntries[a]));
            return this;
        }

        public StatusValueDependentActivityBuilder WithContext(string identifier, string value)
        {
            if (mStringContextEntries.ContainsKey(identifier))
            {
                Logger.Default.Warning("StatusValueDependentActivityBuilder.WithContext(string): Key {0} is already present and value will be overwritten.", identifier);
            }
            mStringContextEntries[identifier] = value;
            return this;
        }

        public StatusValueDependentActivityBuilder WithContext(Dictionary<string, string> contextEntries)
        {
            contextEntries.Keys.Apply(a => WithContext(a, contextEntries[a]));
            return this;
        }

        public StatusValueDependentActivityBuilder WithComparison(StatusValueThresholdComparison statusValueThresholdComparison)
        {
            mResult.Comparison = statusValueThresholdComparison;
            return this;
        }
    }
}
