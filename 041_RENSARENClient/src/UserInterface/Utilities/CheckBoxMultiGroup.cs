/*
 * Limits how many of a set of checkboxes can be ticked at once and keeps an observable list of the
 * values tied to the ticked boxes. Callers register each checkbox with its value through Add.
 * Every later value change runs one handler that first enables or disables the unticked boxes from
 * the current count, then adds or removes that box's value in SelectedValues. Dispose disposes
 * every registered checkbox and clears the lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using Dalvevio.Unity.NGUI.DataBinding;


namespace RENSAREN.Client.UserInterface.Utilities
{
    public class CheckBoxMultiGroup<T> : IDisposable where T : class
    {
        private readonly int mMaxEnabled;
        private readonly IDictionary<ILogicCheckbox, T> mValueLookup = new Dictionary<ILogicCheckbox, T>();
        private readonly ObservableCollection<T> mSelectedValues = new ObservableCollection<T>(new List<T>());
        /// <summary>
        /// Set while a change is being handled, so that any value change raised during that
        /// handling is ignored rather than processed recursively.
        /// </summary>
        private bool mIsWorking;

        public CheckBoxMultiGroup(int maxEnabled)
        {
            mMaxEnabled = maxEnabled;
        }

        public IObservableCollection<T> SelectedValues { get { return mSelectedValues; } }

        public void Add(ILogicCheckbox checkbox, T value)
        {
            // Dictionary.Add throws if the same checkbox is registered twice.
            mValueLookup.Add(checkbox, value);
            checkbox.OnValueChanged += OnValueChanged;
        }

        private void OnValueChanged(object sender, ValueChangedEventArgs<bool> e)
        {
            if (mIsWorking) return;

            mIsWorking = true;

            UpdateEnabledStatus();
            UpdateSelectedValues(sender, e);

            mIsWorking = false;
        }

        private void UpdateEnabledStatus()
        {
            var checkedCount = mValueLookup.Keys.Count(checkbox => checkbox.Value);
            // Example: with mMaxEnabled 3 and three boxes ticked, 3 < 3 is false, so every
            // unticked box is disabled. Unticking one drops the count to 2 and re-enables them
            // all.
            var notCheckedShouldBeActive = checkedCount < mMaxEnabled;

            ApplyToNotChecked(checkbox => checkbox.IsEnabled = notCheckedShouldBeActive);
        }

        private void UpdateSelectedValues(object sender, ValueChangedEventArgs<bool> e)
        {
            var checkbox = ((ILogicCheckbox) sender);
            if (e.Value)
                SelectedValues.Add(mValueLookup[checkbox]);
            else
                SelectedValues.Remove(mValueLookup[checkbox]);
        }

        private void ApplyToNotChecked(Action<ILogicCheckbox> action)
        {
            var notChecked = mValueLookup.Keys.Where(checkbox => !checkbox.Value);
            notChecked.Apply(action);
        }

        public void Dispose()
        {
            foreach (var checkbox in mValueLookup.Keys)
                checkbox.Dispose();
            mValueLookup.Clear();
        }
    }
}
