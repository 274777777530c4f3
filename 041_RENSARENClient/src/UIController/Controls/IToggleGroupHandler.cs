/*
 * Groups ToggleControl instances through Register and Unregister, and sets or clears the selected
 * one. OnValueChanged passes the toggle and a bool.
 */
using System;

namespace RENSAREN.Client.UIController.Controls
{
	public interface IToggleGroupHandler
	{
		void Register(ToggleControl toggle);
		void Unregister(ToggleControl toggle);
		void SetSelected(ToggleControl toggle);
		void SetAllTogglesOff();
		ToggleControl GetSelectedToggle();

		event Action<ToggleControl, bool> OnValueChanged;
	}
}
