/*
 * Wraps a context menu panel that holds one button view, built from the "Button" sub-access in the
 * constructor, plus a UIRectAnchor fetched by name when read. The parameterless constructor
 * creates the panel from a prefab under the inventory UI resources.
 */
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	public class ContextMenuPanelView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
	{
		public UIRectAnchor UIRectAnchor { get { return mCodeAccess.GetComponent<UIRectAnchor>("UIRectAnchor"); } }
		public ButtonView Button { get { return mButton; } }
		private ButtonView mButton;
		private Codify.CodeAccess mCodeAccess;

		public ContextMenuPanelView(GameObject instance)
		{
			mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			// The ButtonView is built once here, so the Button property always returns this same
			// ButtonView.
			mButton = new ButtonView(mCodeAccess.GetSubAccess("Button").gameObject);
		}

		/// <summary>
		/// Loads from a different Resources folder than the other context menu views, and each call
		/// instantiates a new panel.
		/// </summary>
		public ContextMenuPanelView() : this(Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ContextMenuPanel"))) { }

		public GameObject gameObject { get {
			return mCodeAccess.gameObject;
		}}

		public class ButtonView : Codify.ICodifiedGameObject
		{
			/// <summary>
			/// Text and Button are looked up by name through this view's own CodeAccess, not
			/// through the panel's.
			/// </summary>
			public ITextMeshProUGUIAccess Text { get { return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text"); } }
			public Button Button { get { return mCodeAccess.GetComponent<Button>("Button"); } }
			private Codify.CodeAccess mCodeAccess;
			public ButtonView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
			}

			public GameObject gameObject { get {
				return mCodeAccess.gameObject;
			}}
		}
	}
}
