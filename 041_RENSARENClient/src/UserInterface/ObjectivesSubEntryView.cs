/*
 * Wraps one sub-entry row from the UI/Combat/ObjectivesSubEntry prefab, with the same members as
 * the main entry view: icon, text and their colour behaviours. Lookups go through the root's
 * CodeAccess by string key each time a property is read, so the key strings, not the property
 * names, must match the prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Utilities;
namespace RENSAREN.Client.UserInterface
{
	public class ObjectivesSubEntryView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public Image Icon
		{
			get
			{
				return this.mCodeAccess.GetComponent<Image>("Icon");
			}
		}

		public ITextMeshProUGUIAccess Text
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
			}
		}

		public SetColorBehaviour IconColorBehaviour
		{
			get
			{
				return this.mCodeAccess.GetComponent<SetColorBehaviour>("IconColorBehaviour");
			}
		}

		public SetTextColorBehavior TextColorBehaviour
		{
			get
			{
				return this.mCodeAccess.GetComponent<SetTextColorBehavior>("TextColorBehaviour");
			}
		}

		/// <summary>
		/// Expects the root of a prefab copy, because GetComponent searches for CodeAccess only on
		/// that GameObject.
		/// </summary>
		public ObjectivesSubEntryView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		public ObjectivesSubEntryView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/Combat/ObjectivesSubEntry")))
		{
		}
	}
}
