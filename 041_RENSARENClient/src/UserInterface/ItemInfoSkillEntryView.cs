using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps one skill line in the item tooltip: an icon and a cost text.
	/// </summary>
	public class ItemInfoSkillEntryView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'ItemInfoSkillEntryView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ItemInfoSkillEntryView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ItemInfoSkillEntryView'.
		/// </summary>
		public ItemInfoSkillEntryView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ItemInfoSkillEntry"))) {}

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
		public Image SkillIcon
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("SkillIcon");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess SkillCosts
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SkillCosts");
			}
		}

	}

}
