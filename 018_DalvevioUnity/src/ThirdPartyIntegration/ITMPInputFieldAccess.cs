/*
 * Abstracts an input field as its text plus settable string events for value changes and end of
 * editing.
 */
using UnityEngine.Events;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    public interface ITMPInputFieldAccess
    {
        string Text { get; set; }

        UnityEvent<string> ValueChangeEvent { get; set; }
        UnityEvent<string> EditEndEvent { get; set; }
    }
}
