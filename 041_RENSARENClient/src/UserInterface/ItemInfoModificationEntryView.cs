using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps one modification line in the item info panel, with a single text part.
	/// </summary>
	public class ItemInfoModificationEntryView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'ItemInfoModificationEntryView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ItemInfoModificationEntryView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ItemInfoModificationEntryView'.
		/// </summary>
		public ItemInfoModificationEntryView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ItemInfoModificationEntry"))) {}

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
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess Text
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}
		}

	}

}
