/*
 * Wraps one entry row of the UI/Combat/ObjectivesMainEntry prefab and gives callers its icon
 * image, its text and the two colour behaviours for icon and text. Each property asks the root's
 * CodeAccess for a component by string key at the moment it is read. Nothing is cached here, so a
 * key that no longer matches the prefab only shows up when that property is read.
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
	public class ObjectivesMainEntryView : ICodifiedGameObject, ICodifiedPrefab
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

		public ObjectivesMainEntryView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		public ObjectivesMainEntryView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/Combat/ObjectivesMainEntry")))
		{
		}
	}
}
