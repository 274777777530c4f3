/*
 * Holds the inspector settings of a guard point and exposes them through IGuardAndPatrolPoint and
 * ITaggedLevelElement. Most members return serialized fields. ID, Position and ViewDirection are
 * derived from the GameObject's name and transform, projected onto the XZ plane as integer
 * vectors.
 */
using System;
using System.Collections.Generic;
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
	/// MonoBehaviour holding and defining the parameters of a guard point.
	/// </summary>
	[UsedImplicitly]
	[IgnoreForCoverage]
	[DisallowMultipleComponent]
	[Serializable]
	public class GuardPoint : MonoBehaviour, IGuardAndPatrolPoint, ITaggedLevelElement
	{
		[SerializeField]
		public GuardAndPatrolPointActivityExecutionMode mExecutionMode;

		[SerializeField]
		public float mMaximumDistance;

		/// <summary>
		/// Defaults to one execution, whereas PatrolPoint leaves its count at 0.
		/// </summary>
		[SerializeField]
		public int mExecutionCount = 1;

		[SerializeField]
		public List<TriggerActivityGroup> mGuardPointActivities = new List<TriggerActivityGroup>();

		[SerializeField]
		public float mMaximumViewDirectionDeviation = DEFAULT_VIEW_DEVIATION;

		[SerializeField]
		public List<string> TagStrings = new List<string>();

		#region Settings defaults

		public const float DEFAULT_VIEW_DEVIATION = 0.2f;

		#endregion

		#region IGuardAndPatrolPoint

		public string ID
		{
			// The identifier is the GameObject name, so renaming the object changes the ID.
			// Uniqueness is not checked here.
			get { return gameObject.name; }
		}

		public IntVector2D Position
		{
			get { return transform.position.ToIntVector2D_XZ(); }
		}

		public IntVector2D ViewDirection
		{
			// Scales the unit forward vector by 10 before the integer XZ conversion. Only the
			// direction is meaningful, and its magnitude comes from this factor.
			get { return ( transform.forward * 10 ).ToIntVector2D_XZ(); }
		}

		public float MaximumDistance
		{
			get { return mMaximumDistance; }
		}

		public List<TriggerActivityGroup> ActivityGroups
		{
			get { return mGuardPointActivities; }
		}

		public int ExecutionCount
		{
			get { return mExecutionCount; }
		}

		public GuardAndPatrolPointExecutionCountMode ExecutionCountMode
		{
			// Reading this always throws NotSupportedException. GuardPoint stores no count mode,
			// unlike PatrolPoint.
			get { throw new NotSupportedException(); }
		}

		public GuardAndPatrolPointActivityExecutionMode ExecutionMode
		{
			get { return mExecutionMode; }
		}

		public float MaximumViewDirectionDeviation
		{
			get { return mMaximumViewDirectionDeviation; }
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
