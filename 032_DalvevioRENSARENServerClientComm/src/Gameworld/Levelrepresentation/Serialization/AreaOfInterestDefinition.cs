/*
 * A protobuf-net record for one area of interest: its trigger cells, teams, activation conditions,
 * guard points, patrol routes, links to other areas and tags. The ProtoMember numbers, not the
 * order of declaration, identify each field in stored data. Renumbering a member therefore breaks
 * reading of files already written. protobuf-net runs the parameterless constructor, so fields
 * that are missing from the data keep the defaults set here and in the initializers.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
	[ProtoContract]
	public class AreaOfInterestDefinition : IAreaOfInterestDefinition, ITriggerDefinition
	{
		/// <summary>
		/// Starts as an empty array rather than null, so code reading it can iterate without a
		/// check.
		/// </summary>
		[ProtoMember(7)]
		public SerializableIntVector2[] TriggerArea { get; set; } = new SerializableIntVector2[0];

		[ProtoMember(6)]
		public int[] Team { get; set; } = new int[0];

		[ProtoMember(9)]
		public StatusValueTriggerCondition[] ActivationConditions { get; set; } = new StatusValueTriggerCondition[0];

		[ProtoMember(12)]
		public List<GuardPointDefinition> GuardPointDefinitions { get; set; } = new List<GuardPointDefinition>();

		[ProtoMember(13)]
		public List<PatrolRouteDefinition> PatrolRouteDefinitions { get; set; } = new List<PatrolRouteDefinition>();

		[ProtoMember(14)]
		public List<string> ConnectedAreasOfInterestIDs { get; set; } = new List<string>();

		[ProtoMember(15)]
		public List<string> TagStrings { get; set; } = new List<string>();

		[ProtoMember(1)]
		public string Id { get; set; }

		[ProtoMember(2)]
		public bool SuspendedOnStart { get; set; }

		[ProtoMember(3)]
		public bool OneShotTrigger { get; set; }

		[ProtoMember(4)]
		public bool SuspendOnReactivate { get; set; }

		[ProtoMember(5)]
		public SerializableIntVector2 Position { get; set; }

		[ProtoMember(8)]
		public string GameObject { get; set; }

		[ProtoMember(10)]
		public AreaOfInterestPriority Priority { get; set; }

		[ProtoMember(11)]
		public int DynamicPriority { get; set; }

		[ProtoMember(16)]
		public SerializableVector3 Orientation { get; set; }

		/// <summary>
		/// Converts each stored cell to IntVector2D lazily, once per enumeration, without copying
		/// the array.
		/// </summary>
		IEnumerable<IntVector2D> IAreaOfInterestDefinition.TriggerArea => TriggerArea.Select((SerializableIntVector2 i) => (IntVector2D)i);

		/// <summary>
		/// Defaults: empty id, all three flags false, position and orientation at zero, Medium
		/// priority. DynamicPriority and GameObject keep their type defaults.
		/// </summary>
		public AreaOfInterestDefinition()
		{
			Id = string.Empty;
			SuspendedOnStart = false;
			OneShotTrigger = false;
			SuspendOnReactivate = false;
			// The IntVector2D is converted to the serializable type when it is assigned.
			Position = new IntVector2D(0, 0);
			Orientation = new SerializableVector3(0f, 0f, 0f);
			Priority = AreaOfInterestPriority.Medium;
		}
	}
}
