/*
 * Maps animation event names to tutorial trigger ids. Each time Unity deserializes the component,
 * the inspector list is copied into a lookup dictionary. TryGet reads only that dictionary.
 */
using System;
using System.Collections.Generic;
using static RENSAREN.ServerClientCommons.Interfaces.Gameworld.GameLogicIDs;
using UnityEngine;

namespace RENSAREN.Content.Utilities
{
	public class AnimationEventTutorialTriggers : MonoBehaviour, ISerializationCallbackReceiver
	{
		[Serializable]
		public class AnimationEventToTutorialTrigger
		{
			public string Event;

			[GameLogicId(Allowed = typeof(TutorialTriggerIds))]
			public int TriggerId;
		}

		[SerializeField] public List<AnimationEventToTutorialTrigger> EventsToTriggers =
			new List<AnimationEventToTutorialTrigger>();

		private readonly Dictionary<string, ulong> mEventsToTriggers = new Dictionary<string, ulong>();

		public void OnBeforeSerialize()
		{
		}

		public void OnAfterDeserialize()
		{
			// A repeated event name keeps the last entry's id; nothing is removed here, so later
			// deserializations only add or overwrite entries.
			foreach (AnimationEventToTutorialTrigger t in EventsToTriggers)
				mEventsToTriggers[t.Event] = (ulong) t.TriggerId;
		}

		public bool TryGet(string @event, out ulong triggerId)
		{
			return mEventsToTriggers.TryGetValue(@event, out triggerId);
		}
	}
}
