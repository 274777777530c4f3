/*
 * Editor-serializable data for trigger scripts. TriggerScriptItem holds a status value condition,
 * a script condition, ordered activity groups and flags, and exposes them through
 * ITriggerScriptItem. EditableStatusValueCondition is the inspector-editable form of a status
 * value condition. TriggerActivityGroup holds a list of activities and a parallel-processing flag.
 * Most interface members return the serialized fields directly. The condition getter instead
 * translates the editable condition into a new runtime object.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using RENSAREN.UnityCommons.Gameplay.TriggerScriptItemConditions;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// The editor implementation of ITriggerScriptItem
	/// </summary>
	[Serializable]
	public class TriggerScriptItem : ITriggerScriptItem
	{
		[SerializeField] public EditableStatusValueCondition Condition;

		[SerializeField] public AnEditorTriggerScriptItemCondition ScriptCondition;

		[SerializeField] public string Id = string.Empty;

		[SerializeField] public List<TriggerActivityGroup> Items = new List<TriggerActivityGroup>();

		[SerializeField] public bool PeriodicTrigger;

		[SerializeField] public TriggerScriptItemTriggerCondition TriggeredBy;

		[SerializeField] public bool SuspendedOnStart;

		StatusValueTriggerCondition ITriggerScriptItem.Condition
		{
			get
			{
				// Builds a new StatusValueTriggerCondition on every read, so changes to the
				// returned object never reach the serialized Condition. A null Condition yields a
				// default-constructed condition rather than null.
				return Condition != null
					? new StatusValueTriggerCondition
					{
						StatusValue = Condition.StatusValue,
						Treshold = Condition.Treshold,
						Comparison = Condition.Comparison,
						Target = Condition.Target
					}
					: new StatusValueTriggerCondition();
			}
		}

		IEditorTriggerScriptItemCondition ITriggerScriptItem.ScriptCondition
		{
			get { return ScriptCondition; }
		}

		string ITriggerScriptItem.Id
		{
			get { return Id; }
		}

		IEnumerable<TriggerActivityGroup> ITriggerScriptItem.Items
		{
			get { return Items; }
		}

		/// <summary>
		/// Inverts PeriodicTrigger. Because that field defaults to false, a new item counts as
		/// one-shot until it is marked periodic.
		/// </summary>
		public bool IsOneShot
		{
			get { return !PeriodicTrigger; }
		}

		bool ITriggerScriptItem.SuspendedOnStart
		{
			get { return SuspendedOnStart; }
		}

		TriggerScriptItemTriggerCondition ITriggerScriptItem.TriggeredBy
		{
			get { return TriggeredBy; }
		}
	}

	/// <summary>
	/// In editor implementation of the status value condition.
	/// </summary>
	[Serializable]
	public class EditableStatusValueCondition
	{
		[SerializeField] public StatusValueThresholdComparison Comparison;

		[SerializeField] public int StatusValue; // TrueStatusValueID

		[SerializeField] public int Treshold;

		[SerializeField] public StatusValueConditionTarget Target;
	}

	/// <summary>
	/// The editor implementation of <see cref="ITriggerActivityGroup">ITriggerActivityGroup</see>
	/// </summary>
	[Serializable]
	public class TriggerActivityGroup : ITriggerActivityGroup
	{
		[SerializeField] public bool ParallelProcessing;

		bool ITriggerActivityGroup.ParallelProcessing
		{
			get { return ParallelProcessing; }
		}

		IEnumerable<EditorTriggerActivity> ITriggerActivityGroup.TriggerActivities
		{
			get { return TriggerActivities; }
		}

		/// <summary>
		/// Initialized to an empty list. The explicit interface getter returns this same instance,
		/// not a copy.
		/// </summary>
		[SerializeField] public List<EditorTriggerActivity> TriggerActivities = new List<EditorTriggerActivity>();
	}
}
