using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    /// <summary>
    /// The input field access over the UI InputField on the same object: its text, and its change
    /// and end-of-edit events.
    /// </summary>
    [RequireComponent(typeof(InputField))]
    public class TMPInputFieldAccess : MonoBehaviour, ITMPInputFieldAccess
    {
        private InputField mInputField;

        // Fetched on first use, as the object may not have woken when the view first reads it.
        private InputField Field
        {
            get { return mInputField != null ? mInputField : (mInputField = GetComponent<InputField>()); }
        }

        public string Text
        {
            get { return Field.text; }
            set { Field.text = value; }
        }

        /// <summary>
        /// The field's own events are of the field's event types, so only such an event can be set.
        /// </summary>
        public UnityEvent<string> ValueChangeEvent
        {
            get { return Field.onValueChanged; }
            set { Field.onValueChanged = (InputField.OnChangeEvent)value; }
        }

        public UnityEvent<string> EditEndEvent
        {
            get { return Field.onEndEdit; }
            set { Field.onEndEdit = (InputField.SubmitEvent)value; }
        }
    }
}
