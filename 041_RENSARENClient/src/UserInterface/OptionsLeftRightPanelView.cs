/*
 * Wraps one options row from UI/MainMenu/OptionsLeftRightPanel: a name label, a selected-value
 * label between left and right JANButtons, and a UIEventHandlers component, all fetched by key
 * from the root's CodeAccess whenever a property is read.
 */
using System;
using UnityEngine;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class OptionsLeftRightPanelView : ICodifiedGameObject, ICodifiedPrefab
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

		/// <summary>
		/// The left and right buttons are separate keys on one CodeAccess, so both come from the
		/// same row.
		/// </summary>
		public JANButton LeftButton
		{
			get
			{
				return this.mCodeAccess.GetComponent<JANButton>("LeftButton");
			}
		}

		public ITextMeshProUGUIAccess SelectedText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("SelectedText");
			}
		}

		public JANButton RightButton
		{
			get
			{
				return this.mCodeAccess.GetComponent<JANButton>("RightButton");
			}
		}

		public UIEventHandlers UIEventHandlers
		{
			get
			{
				return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
			}
		}

		public OptionsLeftRightPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Each call makes a fresh row from the prefab.
		/// </summary>
		public OptionsLeftRightPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/OptionsLeftRightPanel")))
		{
		}
	}
}
