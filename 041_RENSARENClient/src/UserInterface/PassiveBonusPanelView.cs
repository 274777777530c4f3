/*
 * Wraps one passive bonus panel from UI/Combat/PassiveBonusPanel and exposes a perk icon image and
 * a bonus text, both read by key from the root's CodeAccess each time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class PassiveBonusPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public Image PerkIcon
		{
			get
			{
				return this.mCodeAccess.GetComponent<Image>("PerkIcon");
			}
		}

		public ITextMeshProUGUIAccess PassiveBonusText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("PassiveBonusText");
			}
		}

		public PassiveBonusPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Clones the prefab on each call; wrapping an existing copy goes through the GameObject
		/// constructor.
		/// </summary>
		public PassiveBonusPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/Combat/PassiveBonusPanel")))
		{
		}
	}
}
