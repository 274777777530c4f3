/*
 * A protobuf-serializable reference to an activity by integer id, with numeric and string context
 * held as arrays of id/value entries. The two dictionary properties rebuild lookups from those
 * arrays on each read. ToString renders the id and all entries for logging.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    [ProtoContract]
	public class ActivityRef
	{
		[ProtoMember(1)]
		public int ActivityId { get; set; }

		[ProtoMember(2)]
		public TriggerActivityContextFloatEntry[] Context { get; set; } = new TriggerActivityContextFloatEntry[]{};

		[ProtoMember(3)]
		public TriggerActivityContextStringEntry[] StringContext { get; set; } = new TriggerActivityContextStringEntry[]{};

        /// <summary>
        /// Each read builds a new dictionary, so edits to it never reach Context. A duplicate entry
        /// Id makes ToDictionary throw ArgumentException. fsIgnore keeps FullSerializer from
        /// writing this derived view.
        /// </summary>
        [fsIgnore]
        public Dictionary<string, float> NumberContextEntries
        {
            get
            {
                return Context.ToDictionary(e => e.Id, e => e.Value, new Core.Compatibility.AoT.AotCompatibleComparer<string>());
            }
        }

        [fsIgnore]
        public Dictionary<string, string> StringContextEntries
        {
            get
            {
                return StringContext.ToDictionary(e => e.Id, e => e.Value, new Core.Compatibility.AoT.AotCompatibleComparer<string>());
            }
        }

		/// <summary>
		/// Both arrays start empty, so ToString and the dictionary views work on a fresh instance.
		/// </summary>
		public ActivityRef()
		{
			Context = new TriggerActivityContextFloatEntry[]{};
			StringContext = new TriggerActivityContextStringEntry[]{};
		}

		/// <summary>
		/// With Context {dmg=5} and StringContext {tag=a}, the result is ActivityRef(&lt;short name
		/// of ActivityId&gt;, dmg=5, tag="a").
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0}({1}, {2}, {3})",
				"ActivityRef",
				GameLogicIDs.GetShortPropertyName(ActivityId),
				String.Join(", ", Context.Select(c => String.Format( "{0}={1}", c.Id, c.Value)).ToArray()),
				String.Join(", ", StringContext.Select(c => String.Format( "{0}=\"{1}\"", c.Id, c.Value)).ToArray())
				);
		}
	}
}
