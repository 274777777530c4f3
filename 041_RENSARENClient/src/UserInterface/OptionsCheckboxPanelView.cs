/*
 * Wraps one checkbox row of the options menu from UI/MainMenu/OptionsCheckboxPanel and exposes its
 * name label and its JANToggle, both read by key through the root's CodeAccess.
 */
using System;
using UnityEngine;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class OptionsCheckboxPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public ITextMeshProUGUIAccess NameText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NameText");
			}
		}

		public JANToggle Toggle
		{
			get
			{
				return this.mCodeAccess.GetComponent<JANToggle>("Toggle");
			}
		}

		public OptionsCheckboxPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Each call clones the prefab again, giving a separate row with its own CodeAccess and
		/// toggle.
		/// </summary>
		public OptionsCheckboxPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/OptionsCheckboxPanel")))
		{
		}
	}
}
