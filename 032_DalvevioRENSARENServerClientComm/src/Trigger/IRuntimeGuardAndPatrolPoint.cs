/*
 * Describes a guard or patrol point: its place, view, activities, limits, mode and the next point.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public interface IRuntimeGuardAndPatrolPoint
	{
		string ID { get; }
		IntVector2D Position { get; }
		/// <summary>
		/// The view direction is given both as an integer vector and as a normalized float vector.
		/// </summary>
		IntVector2D ViewDirection { get; }
		Vector2D NormalizedViewDirection { get; }
		List<TriggerActivityGroupDefinition> Activities { get; }
		int ExecutionCount { get; }
		/// <summary>
		/// MaximumDistance and MaximumViewDirectionDeviation are float limits on position and view
		/// direction.
		/// </summary>
		float MaximumDistance { get; }
		float MaximumViewDirectionDeviation { get; }
		GuardAndPatrolPointActivityExecutionMode ExecutionMode { get; }
		/// <summary>
		/// Each point refers to the next point, so points can be linked into a route.
		/// </summary>
		IRuntimeGuardAndPatrolPoint NextGuardAndPatrolPoint { get; }
	}
}
