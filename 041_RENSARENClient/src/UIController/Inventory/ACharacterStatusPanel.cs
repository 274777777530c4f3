/*
 * Base for a character status panel entry. Init stores the panel's GameObject, and SetParent,
 * SetActive, Select and IsSelected all act on that stored object, so Init must run first.
 * Subclasses supply the icon, name text, event handlers and disposal.
 */
using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController.Inventory {
	public abstract class ACharacterStatusPanel : ICharacterStatusPanel, IDisposable {
        protected ACharacterStatusPanel() {
        }
		private GameObject mGameObject;
		public void Init(GameObject gameObject) {
			mGameObject = gameObject;
		}

		public void SetParent(Transform parent) {
			mGameObject.transform.SetParent(parent, false);
		}

		public abstract Image Icon { get; }
		public abstract GameObject GameObject { get; }
		public abstract ITextMeshProUGUIAccess Name { get; }
		public abstract UIEventHandlers EventHandlers { get; }

		public void SetActive(bool active)
		{
			mGameObject.gameObject.SetActive(active);
		}


		public void Select()
		{
			// Guarded against null, so selecting before Init does nothing; SetParent and SetActive
			// have no such guard.
			if (mGameObject != null)
                UnityCommons.Visualization.Utilities.UnityEventSystem.Instance.SetSelectedUIElement(mGameObject);
		}

		public bool IsSelected()
		{
			return UnityCommons.Visualization.Utilities.UnityEventSystem.Instance.CurrentSelectedUIElement == mGameObject;
		}

		public abstract void Dispose();
	}
}
