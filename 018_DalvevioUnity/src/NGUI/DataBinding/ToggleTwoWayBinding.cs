/*
 * Keeps a UI Toggle and an observable bool in step in both directions. Initialize copies neither
 * value to the other, so they match only after the first change.
 */
using UnityEngine.UI;

namespace Dalvevio.Unity.NGUI.DataBinding
{
    public class ToggleTwoWayBinding : IBinding
	{
		private readonly IObservableVariable<bool> mIsSelected;
		private readonly Toggle mToggle;
		/// <summary>
		/// Prevents echoes between the two sides. For example, a click runs OnToggleValueChanged,
		/// which sets mIsSelected. That raises OnObservableValueChanged, which returns at once
		/// because the flag is still true.
		/// </summary>
		private bool mChangeInProgress;

		public ToggleTwoWayBinding(IObservableVariable<bool> isSelected, Toggle toggle)
		{
			mIsSelected = isSelected;
			mToggle = toggle;
		}
		
		public void Dispose()
		{
			mIsSelected.ValueChanged -= OnObservableValueChanged;
			mToggle.onValueChanged.RemoveListener(OnToggleValueChanged);
		}
		
		public void Initialize()
		{
			mIsSelected.ValueChanged += OnObservableValueChanged;
			mToggle.onValueChanged.AddListener(OnToggleValueChanged);
		}
		
		private void OnToggleValueChanged(bool value)
		{
			if (mChangeInProgress)
			{
				return;
			}
			
			mChangeInProgress = true;
			mIsSelected.Value = value;
			mChangeInProgress = false;
		}
		
		private void OnObservableValueChanged(bool value)
		{
			if (mChangeInProgress)
			{
				return;
			}
			
			mChangeInProgress = true;
			mToggle.isOn = value;
			mChangeInProgress = false;
		}
	}
}
