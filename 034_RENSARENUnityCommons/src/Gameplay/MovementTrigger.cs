/*
 * A team-specific trigger area that inherits its id and suspend flag from the base class. Its
 * public fields configure team constraints, one-shot firing and per-tile firing, plus the
 * activities run on enter, leave and stay. IMovementTrigger is implemented explicitly and passes
 * each field through unchanged.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// A trigger area which listens for all movements
	/// </summary>
	[Serializable]
	[UsedImplicitly]
	[IgnoreForCoverage]
	[SelectionBase]
	public class MovementTrigger : AIdentifieableTriggerTeamSpecificArea, IMovementTrigger
	{
		[UsedImplicitly]
		public bool TeamConstraint;

		[UsedImplicitly]
		public bool AllTeamMemberConstraint;

		[UsedImplicitly]
		public bool OneShotTrigger;

		[UsedImplicitly]
		public bool FireOnEachTile;

		/// <summary>
		/// The three activity lists have no initializer here. The interface getters return whatever
		/// list the field holds, null included.
		/// </summary>
		[UsedImplicitly]
		[SerializeField]
		public List<EditorTriggerActivity> OnEnterActivities;
		
		[UsedImplicitly]
		[SerializeField]
		public List<EditorTriggerActivity> OnLeaveActivities;

		[UsedImplicitly]
		[SerializeField]
		public List<EditorTriggerActivity> OnStayActivities;

		bool IMovementTrigger.TeamConstraint
		{
			get { return TeamConstraint; }
		}

		bool IMovementTrigger.AllTeamMemberConstraint
		{
			get { return AllTeamMemberConstraint; }
		}

		bool IMovementTrigger.OneShotTrigger
		{
			get { return OneShotTrigger; }
		}

		bool IMovementTrigger.FireOnEachTile
		{
			get { return FireOnEachTile; }
		}

		IEnumerable<EditorTriggerActivity> IMovementTrigger.OnEnterActivities
		{
			get { return OnEnterActivities; }
		}

		IEnumerable<EditorTriggerActivity> IMovementTrigger.OnLeaveActivities
		{
			get { return OnLeaveActivities; }
		}

		IEnumerable<EditorTriggerActivity> IMovementTrigger.OnStayActivities
		{
			get { return OnStayActivities; }
		}
	}
}
