using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the panel that follows the pointer while an item is being dragged.
	/// </summary>
	public class DragAndDropObjectPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'DragAndDropObjectPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public DragAndDropObjectPanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'DragAndDropObjectPanelView'.
		/// </summary>
		public DragAndDropObjectPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Items/DragAndDropObjectPanel"))) {}

		/// <summary>
		/// Gets the game object.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject gameObject
		{
			get
			{
				return mCodeAccess.gameObject;
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The icon image.</value>
		public Image Icon
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("Icon");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The text.</value>
		public ITextMeshProUGUIAccess Text
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}
		}

		/// <summary>
		/// Gets the UIRectAnchor.
		/// </summary>
		/// <value>The UIRectAnchor.</value>
		public UIRectAnchor UIRectAnchor
		{
			get
			{
				return mCodeAccess.GetComponent<UIRectAnchor>("UIRectAnchor");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The icon image for 2 slot items.</value>
		public Image IconTwoSlot
		{
			get
			{
				// A second icon image used for two-slot items, kept apart from "Icon" so callers
				// can pick either one.
				return mCodeAccess.GetComponent<Image>("IconTwoSlot");
			}
		}

	}

}
