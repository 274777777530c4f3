using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the generic inventory panel prefab. Its properties read named parts on each access,
	/// with no caching.
	/// </summary>
	public class GenericInventoryPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'GenericInventoryPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public GenericInventoryPanelView(GameObject instance)
		{
			// The root of the instance must carry a CodeAccess, or every property below has
			// nothing to read from.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'GenericInventoryPanelView'.
		/// </summary>
		public GenericInventoryPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/GenericInventoryPanel"))) {}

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
		/// Gets the JANButton.
		/// </summary>
		/// <value>The JANButton.</value>
		public JANButton CloseButton
		{
			get
			{
				return mCodeAccess.GetComponent<JANButton>("CloseButton");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess GenericInventoryTitle
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("GenericInventoryTitle");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform Anchor_InventorySlots
		{
			get
			{
				// Parent for the inventory slots. The name string must match the part name in the
				// prefab exactly.
				return mCodeAccess.GetComponent<RectTransform>("Anchor_InventorySlots");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform Anchor_Tooltip
		{
			get
			{
				// Parent under which the tooltip is placed; it is looked up again on every access.
				return mCodeAccess.GetComponent<RectTransform>("Anchor_Tooltip");
			}
		}

	}

}
