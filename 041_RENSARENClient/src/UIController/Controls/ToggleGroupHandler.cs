/*
 * Keeps an on/off flag for each registered toggle and raises OnValueChanged for every real change.
 * True is only ever set by SetSelected, after all toggles are turned off, so at most one toggle is
 * on at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Client.UIController.Controls
{
	public class ToggleGroupHandler : IToggleGroupHandler
	{
		public event Action<ToggleControl, bool> OnValueChanged
		{
			add { mOnValueChanged += value; }
			remove { mOnValueChanged -= value; }
		}

		private Action<ToggleControl, bool> mOnValueChanged;

		private readonly Dictionary<ToggleControl, bool> mToggles = new Dictionary<ToggleControl, bool>();

		public void Register(ToggleControl toggle)
		{
			// Dictionary.Add throws if the same toggle is registered twice.
			mToggles.Add(toggle, false);
		}

		public void Unregister(ToggleControl toggle)
		{
			mToggles.Remove(toggle);
		}

		public void SetAllTogglesOff()
		{
			// Set writes values into the dictionary, which would invalidate an enumerator over its
			// keys, so the keys are copied first.
			foreach (var toggle in mToggles.Keys.ToList())
			{
				Set(toggle, false);
			}
		}

		private void Set(ToggleControl toggle, bool value)
		{
			// Toggles that are not registered are ignored silently.
			if (mToggles.ContainsKey(toggle))
			{
				var old = mToggles[toggle];
				mToggles[toggle] = value;

				// Writing the value a toggle already has raises nothing.
				if (old != value)
				{
					if (mOnValueChanged != null)
					{
						mOnValueChanged(toggle, value);
					}
				}
			}
		}

		public void SetSelected(ToggleControl toggle)
		{
			SetAllTogglesOff();
			// With A on, SetSelected(B) raises (A,false) then (B,true); SetSelected(A) raises
			// (A,false) then (A,true).
			Set(toggle, true);
		}

		public ToggleControl GetSelectedToggle()
		{
			// Returns the first toggle that is on, or null when none are.
			foreach (var control in mToggles.Keys.ToList())
			{
				if (mToggles[control])
				{
					return control;
				}
			}

			return null;
		}
	}
}
