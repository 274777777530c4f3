using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps one inventory item slot: icon, amount, mods, durability and the type images.
	/// </summary>
	public class InventoryItemPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'InventoryItemPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public InventoryItemPanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'InventoryItemPanelView'.
		/// </summary>
		public InventoryItemPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Items/InventoryItemPanel"))) {}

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
		/// <value>The Image.</value>
		public Image Icon
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("Icon");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AmountGroup
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AmountGroup");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess TextAmount
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("TextAmount");
			}
		}

		/// <summary>
		/// Gets the UIEventHandlers.
		/// </summary>
		/// <value>The UIEventHandlers.</value>
		public UIEventHandlers UIEventHandlers
		{
			get
			{
				// Event handlers on the slot; callers register their pointer events here.
				return mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform ModGroup
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("ModGroup");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image Outline
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("Outline");
			}
		}

		/// <summary>
		/// Gets the Script.
		/// </summary>
		/// <value>The Script.</value>
		public Selectable Script
		{
			get
			{
				// The part named "Script" is read as a Selectable, so the prefab part must carry
				// that component.
				return mCodeAccess.GetComponent<Selectable>("Script");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image BackgroundImage
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("BackgroundImage");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform DurabilityGroup
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("DurabilityGroup");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image ImageDurability
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("ImageDurability");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image ImageAmmo
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("ImageAmmo");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image ImageArmor
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("ImageArmor");
			}
		}

	}

}
