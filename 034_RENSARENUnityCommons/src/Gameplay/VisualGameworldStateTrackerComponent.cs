using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// MonoBehaviour which should be instantiated on the character's root transform to track visual game world states.
	/// </summary>
	[IgnoreForCoverage]
    public class VisualGameworldStateTrackerComponent : MonoBehaviour, IVisualGameworldStateComponentListener
    {
		/// <summary>
		/// Keeps the last value and delta for each id so visuals can react to how much a value
		/// changed.
		/// </summary>
		public readonly Dictionary<int, State> States = new Dictionary<int, State>(AoTIntComparer.Instance);

	    public class State
	    {
		    public State(float currentValue)
		    {
				CurrentValue = currentValue;
		    }

			public float CurrentValue { get; private set; }

		    public float LastDelta { get; private set; }

		    public void Update(float delta, float newValue)
		    {
			    CurrentValue = newValue;
				LastDelta = delta;
		    }
	    }

        public void OnGameworldStateChanged(int id, float delta, float newValue)
        {
            if (!States.ContainsKey(id))
            {
                // A new entry starts at the new value and is then updated, so its LastDelta still
                // records this change.
                States.Add(id, new State(newValue));
            }
            States[id].Update(delta, newValue);
        }

		/// <summary>
		/// This is necessary so we do not skip writing states which are not by default there (e.g. Spirit coins)
		/// </summary>
		public void InitializeFrom(VisualGameworldStateComponent component)
		{
		    foreach (var kvp in component.CurrentStatusValues)
		    {
				// Existing entries are kept; only missing ids are added, and these start with a
				// LastDelta of 0.
				if (!States.ContainsKey(kvp.Key))
			    {
				    States.Add(kvp.Key, new State(kvp.Value));
			    }
		    }
		}
    }
}
