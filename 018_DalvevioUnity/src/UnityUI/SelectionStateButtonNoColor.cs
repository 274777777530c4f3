/*
 * Button that exposes its selection state as an int and leaves the standard color transition as it
 * is.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class SelectionStateButtonNoColor : Button
    {
        public int GetButtonState()
        {
            return (int)currentSelectionState;
        }
    }
}
