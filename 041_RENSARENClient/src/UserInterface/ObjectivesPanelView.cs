/*
 * Wraps the UI/Combat/ObjectivesPanel prefab and exposes its title text and the RectTransform
 * named ObjectivesEntryGroup, each looked up by key from the root's CodeAccess on every read.
 */
using System;
using UnityEngine;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class ObjectivesPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public ITextMeshProUGUIAccess Title
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
			}
		}

		public RectTransform ObjectivesEntryGroup
		{
			get
			{
				return this.mCodeAccess.GetComponent<RectTransform>("ObjectivesEntryGroup");
			}
		}

		public ObjectivesPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Each call spawns a new panel; wrapping an object already in the scene goes through the
		/// other constructor.
		/// </summary>
		public ObjectivesPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/Combat/ObjectivesPanel")))
		{
		}
	}
}
