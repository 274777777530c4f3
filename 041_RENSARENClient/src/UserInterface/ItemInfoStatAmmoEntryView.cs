using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the ammo stat line in the item tooltip: caliber, amount and rounds, each a separate
	/// text.
	/// </summary>
	public class ItemInfoStatAmmoEntryView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'ItemInfoStatAmmoEntryView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ItemInfoStatAmmoEntryView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ItemInfoStatAmmoEntryView'.
		/// </summary>
		public ItemInfoStatAmmoEntryView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ItemInfoStatAmmoEntry"))) {}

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
		/// <value>The caliber.</value>
		public ITextMeshProUGUIAccess Caliber
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Caliber");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The amount.</value>
		public ITextMeshProUGUIAccess AmmoAmount
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("AmmoAmount");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess AmmoRounds
		{
			get
			{
				// A separate text part from AmmoAmount; both names must exist in the prefab.
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("AmmoRounds");
			}
		}

	}

}
