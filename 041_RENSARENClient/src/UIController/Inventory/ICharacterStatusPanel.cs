/*
 * Character status panel exposing its icon, GameObject, name text access and UI event handlers.
 * Dispose is declared directly rather than through IDisposable, so a using statement cannot take
 * this type.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory
{
	public interface ICharacterStatusPanel
	{
		Image Icon { get; }
		GameObject GameObject { get; }
		ITextMeshProUGUIAccess Name { get; }
		UIEventHandlers EventHandlers { get; }

		void SetParent(Transform parent);
		void SetActive(bool active);
		void Dispose();
		void Select();
		bool IsSelected();
	}
}
