using System;
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps one inventory row prefab; it exposes only its root object.
	/// </summary>
	public class InventoryRowView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'InventoryRowView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public InventoryRowView(GameObject instance)
		{
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'InventoryRowView'.
		/// </summary>
		public InventoryRowView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/InventoryRow"))) {}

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

	}

}
