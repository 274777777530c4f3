/*
 * Reads UI state from Unity's event system: the selected UI GameObject, whether input is over UI,
 * and the current input module.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    public interface IUnityEventSystem
    {
        GameObject CurrentSelectedUIElement { get; }

        bool IsOverUI();

        BaseInputModule InputModule();
    }
}
