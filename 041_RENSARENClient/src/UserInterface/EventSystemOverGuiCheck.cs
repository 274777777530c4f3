/*
 * Classifies whether the pointer is over UI by asking the injected event system, then refining
 * that answer from the objects the pointer currently hovers; it also reports whether the selected
 * UI element holds an InputField.
 */
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RENSAREN.Client.UserInterface
{
	public class EventSystemOverGuiCheck : IOverGuiCheck
	{
		private readonly IUnityEventSystem mUnityEventSystem;

		public EventSystemOverGuiCheck(IUnityEventSystem unityEventSystem)
		{
			this.mUnityEventSystem = unityEventSystem;
		}

		public OverGuiCheckResult OverGuiCheck()
		{
			if (mUnityEventSystem.IsOverUI())
			{
				// If the input module does not supply pointer data, any UI hit falls through to
				// OverGui with no marker checks.
				IInputModulePointerEventData inputModulePointerEventData = mUnityEventSystem.InputModule() as IInputModulePointerEventData;
				if (inputModulePointerEventData != null)
				{
					PointerEventData eventData = inputModulePointerEventData.GetPointerEventData();

					// This check runs before the IgnoreOverGui one, so a hover list holding both
					// markers yields OverGuiPreventMouseEvent.
					bool hoversPreventMouseMoveEventsObject = eventData.hovered.Exists(p => (p != null && p.GetComponent<PreventMouseMoveEvents>() != null));
					if (hoversPreventMouseMoveEventsObject)
					{
						return OverGuiCheckResult.OverGuiPreventMouseEvent;
					}

					bool hoversIgnoreOverGuiObject = eventData.hovered.Exists(p => (p != null && p.GetComponent<IgnoreOverGui>() != null));
					if (hoversIgnoreOverGuiObject)
					{
						return OverGuiCheckResult.NotOverGui;
					}

				}

				return OverGuiCheckResult.OverGui;
			}

			return OverGuiCheckResult.NotOverGui;
		}

		public bool HasInputFieldFocus()
		{
			// A null selection returns false without calling GetComponent.
			return mUnityEventSystem.CurrentSelectedUIElement != null
				&& mUnityEventSystem.CurrentSelectedUIElement.GetComponent<UnityEngine.UI.InputField>() != null;
		}
	}
}
