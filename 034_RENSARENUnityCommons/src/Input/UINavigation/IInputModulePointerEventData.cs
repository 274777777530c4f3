/*
 * Gives a UI input module the pointer event data and a rate of input actions per second.
 */
using UnityEngine.EventSystems;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    public interface IInputModulePointerEventData
    {
        PointerEventData GetPointerEventData();

        float InputActionsPerSecond();
    }
}
