/*
 * A fluent builder for ActivityRef. It collects number and string context in dictionaries, then
 * turns them into entry arrays on Build. The ActivityRef it fills is created once in the
 * constructor, so every Build call returns that same object with its arrays replaced. More
 * WithContext calls after a Build change what the already returned reference sees on the next
 * Build. Setting a key again logs a warning and keeps the last value.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public class ActivityRefBuilder
	{
		/// <summary>
		/// A single instance is shared by all Build calls instead of being created per call.
		/// </summary>
		private readonly ActivityRef mResult;

		/// <summary>
		/// Dictionary keys are unique, so the arrays produced by Build never repeat an Id, and
		/// ActivityRef's dictionary views can be built from them.
		/// </summary>
		private readonly Dictionary<string, float> mContextEntries = new Dictionary<string, float>(new AotCompatibleComparer<string>());
        private readonly Dictionary<string, string> mStringContextEntries = new Dictionary<string, string>(new AotCompatibleComparer<string>());

		public ActivityRefBuilder()
		{
			mResult = new ActivityRef();
		}

		public ActivityRef Build()
		{
            // Each Build replaces both arrays with fresh snapshots of the current dictionaries.
            mResult.Context = (from a in mContextEntries select new TriggerActivityContextFloatEntry { Id = a.Key, Value = a.Value }).ToArray();
            mResult.StringContext = (from a in mStringContextEntries select new TriggerActivityContextStringEntry { Id = a.Key, Value = a.Value }).ToArray();
			return mResult;
		}

		public ActivityRefBuilder WithActivityId( int id )
		{
			mResult.ActivityId = id;

			return this;
		}

        public ActivityRefBuilder WithContext(string identifier, float value)
		{
            if (mContextEntries.ContainsKey(identifier))
            {
                Logger.Default.Warning("ActivityRefBuilder.WithContext(float): Key {0} already exists. Value will be overwritten.", identifier);
            }

            mContextEntries[ identifier ] = value;

			return this;
		}

        /// <summary>
        /// The int is stored as a float in the same dictionary as the float overload, so an int and
        /// a float under one identifier overwrite each other.
        /// </summary>
        public ActivityRefBuilder WithContext(string identifier, int value)
        {
            if (mContextEntries.ContainsKey(identifier))
            {
                Logger.Default.Warning("ActivityRefBuilder.WithContext(int): Key {0} already exists. Value will be overwritten.", identifier);
            }

            mContextEntries[identifier] = value;

            return this;
        }

        /// <summary>
        /// Routes each key through the single-entry overload, so keys already present log a warning
        /// and take the incoming value.
        /// </summary>
        public ActivityRefBuilder WithContext(Dictionary<string, float> contextEntries)
        {
            contextEntries.Keys.Apply((a) => WithContext(a, contextEntries[a]));

            return this;
        }

        /// <summary>
        /// String entries use a separate dictionary, so one identifier can hold both a number and a
        /// string without conflict.
        /// </summary>
        public ActivityRefBuilder WithContext(string identifier, string value)
        {
            if (mStringContextEntries.ContainsKey(identifier))
            {
                Logger.Default.Warning("ActivityRefBuilder.WithContext(string): Key {0} already exists. Value will be overwritten.", identifier);
            }

            mStringContextEntries[identifier] = value;

            return this;
        }

        public ActivityRefBuilder WithContext(Dictionary<string, string> contextEntries)
        {
            contextEntries.Keys.Apply((a) => WithContext(a, contextEntries[a]));

            return this;
        }
	}
}
