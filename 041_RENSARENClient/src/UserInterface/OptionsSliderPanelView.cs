/*
 * Wraps one slider row of the options menu from UI/MainMenu/OptionsSliderPanel: a name label, a
 * uGUI Slider between left and right JANButtons that have separate Image components, and a
 * UIEventHandlers component. Each property fetches its component by key from the root's CodeAccess
 * when it is read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using RENSAREN.Client.UserInterface;
namespace RENSAREN.Client.UserInterface
{
	public class OptionsSliderPanelView : ICodifiedGameObject, ICodifiedPrefab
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

		public JANButton LeftButton
		{
			get
			{
				return this.mCodeAccess.GetComponent<JANButton>("LeftButton");
			}
		}

		/// <summary>
		/// Image here is the uGUI type through the UnityEngine.UI import, and it is looked up under
		/// a key separate from LeftButton.
		/// </summary>
		public Image LeftButtonImage
		{
			get
			{
				return this.mCodeAccess.GetComponent<Image>("LeftButtonImage");
			}
		}

		public Slider Slider
		{
			get
			{
				return this.mCodeAccess.GetComponent<Slider>("Slider");
			}
		}

		public JANButton RightButton
		{
			get
			{
				return this.mCodeAccess.GetComponent<JANButton>("RightButton");
			}
		}

		public Image RightButtonImage
		{
			get
			{
				return this.mCodeAccess.GetComponent<Image>("RightButtonImage");
			}
		}

		public UIEventHandlers UIEventHandlers
		{
			get
			{
				return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
			}
		}

		public OptionsSliderPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Each call spawns a new slider row from the prefab.
		/// </summary>
		public OptionsSliderPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/OptionsSliderPanel")))
		{
		}
	}
}
