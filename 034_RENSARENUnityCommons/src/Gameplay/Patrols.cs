/*
 * Defines patrol points and the routes that group them. A PatrolRoute collects every PatrolPoint
 * on its own GameObject or its descendants each time it is asked. Each point looks up its route
 * through its direct parent only. Points are chained by an explicit NextPatrolPoint reference,
 * which the editor draws as a two-colored line. IDs come from GameObject names, and positions and
 * view directions come from the transform projected onto XZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// MonoBehaviour holding and defining the parameters of a PatrolPoint.
	/// </summary>
	[UsedImplicitly]
	[IgnoreForCoverage]
	[DisallowMultipleComponent]
	[Serializable]
	public class PatrolPoint : MonoBehaviour, IGuardAndPatrolPoint
	{
		/// <summary>
		/// A helper property which allows to get the patrol point's parent patrol route.
		/// </summary>
		public PatrolRoute PatrolRoute
		{
			get
			{
				// Only the direct parent is checked. The result is null when the point sits at the
				// hierarchy root or its parent has no PatrolRoute component.
				Transform trans = this.transform.parent;
				if ( trans == null )
				{
					return null;
				}
				else
				{
					return trans.GetComponent<PatrolRoute>();
				}
			}
		}

		[SerializeField]
		public float mMaximumDistance = 0.5f;

		[SerializeField]
		public float mMaximumViewDirectionDeviation = 0.2f;

		[SerializeField]
		public int mExecutionCount;

		/// <summary>
		/// A public field with the interface member's name, exposed through the explicit
		/// implementation further down.
		/// </summary>
		[SerializeField]
		public GuardAndPatrolPointExecutionCountMode ExecutionCountMode;

		[SerializeField]
		public GuardAndPatrolPointActivityExecutionMode mExecutionMode;

		[SerializeField]
		public List<TriggerActivityGroup> mPatrolPointActivityGroups = new List<TriggerActivityGroup>();

		/// <summary>
		/// The chain order comes from this link, not from the order of children under the route.
		/// </summary>
		[SerializeField]
		public PatrolPoint NextPatrolPoint;

		#region IGuardAndPatrolPoint

		public string ID
		{
			get { return gameObject.name; }
		}

		public IntVector2D Position
		{
			get { return transform.position.ToIntVector2D_XZ(); }
		}

		public IntVector2D ViewDirection
		{
			get { return ( transform.forward * 10 ).ToIntVector2D_XZ(); }
		}

		public float MaximumDistance
		{
			get { return mMaximumDistance; }
		}

		public float MaximumViewDirectionDeviation
		{
			get { return mMaximumViewDirectionDeviation; }
		}

		public List<TriggerActivityGroup> ActivityGroups
		{
			get { return mPatrolPointActivityGroups; }
		}

		public int ExecutionCount
		{
			get { return mExecutionCount; }
		}

		GuardAndPatrolPointExecutionCountMode IGuardAndPatrolPoint.ExecutionCountMode
		{
			get { return ExecutionCountMode; }
		}

		public GuardAndPatrolPointActivityExecutionMode ExecutionMode
		{
			get { return mExecutionMode; }
		}

		#endregion

		private void OnDrawGizmos()
		{
			// Offset of 0.2 units along the point's local up axis, used to draw a second line
			// beside the first.
			var shift = 0.2f*transform.up;

			// Example: here (0,0,0) and next (4,0,0). Two parallel blue lines run to the midpoint
			// (2,0,0). Two cyan lines then meet at next, so the drawing tapers toward the
			// following point and shows the direction of travel.
			if ( NextPatrolPoint != null )
			{
				var next = NextPatrolPoint.transform.position;
				var here = transform.position;
				var mid = here + 0.5f * (next - here);
				Gizmos.color = Color.blue;
				Gizmos.DrawLine( here, mid );
				Gizmos.DrawLine( here + shift, mid + shift );
				Gizmos.color = Color.cyan;
				Gizmos.DrawLine( mid, next );
				Gizmos.DrawLine( mid + shift, next );
			}
		}
	}

	/// <summary>
	/// A MonoBehaviour managing a group of patrol points
	/// </summary>
	[UsedImplicitly]
	[IgnoreForCoverage]
	[DisallowMultipleComponent]
	[Serializable]
	public class PatrolRoute : MonoBehaviour, IPatrolRoute, ITaggedLevelElement
	{
		[SerializeField]
		public List<string> TagStrings = new List<string>();

		public List<PatrolPoint> mPatrolPoints {
			// Builds a new list on every read, so editing the list does not change the route.
			// GetComponentsInChildren includes the route's own GameObject and, by default, skips
			// inactive objects.
			get { return GetComponentsInChildren<PatrolPoint>().ToList(); }
		}

		#region IPatrolRoute

		public string ID
		{
			get { return gameObject.name; }
		}

		public List<PatrolPoint> PatrolPoints
		{
			get { return mPatrolPoints; }
		}

		#endregion

		#region ITaggedLevelElement

		public List<string> TagsAsStrings
		{
			get { return TagStrings; }
		}

		#endregion
	}
}
