using System;
using Codify;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the inventory layout prefab; it exposes only its root object.
	/// </summary>
	public class InventoryLayoutView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'InventoryLayoutView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public InventoryLayoutView(GameObject instance)
		{
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'InventoryLayoutView'.
		/// </summary>
		public InventoryLayoutView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/InventoryLayout"))) {}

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
