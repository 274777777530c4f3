using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the item tooltip panel: title, state, skills, modifications, eight stat anchors and an
	/// ammo anchor.
	/// </summary>
	public class ItemInfoPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'ItemInfoPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ItemInfoPanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ItemInfoPanelView'.
		/// </summary>
		public ItemInfoPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Meta/Inventory/ItemInfoPanel"))) {}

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
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess Title
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image Icon
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("Icon");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess StateText
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("StateText");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image StateIcon
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("StateIcon");
			}
		}

		/// <summary>
		/// Gets the skill group.
		/// </summary>
		/// <value>The skill group.</value>
		public RectTransform SkillGroup
		{
			get
			{
				// Parent for skill entries such as ItemInfoSkillEntryView.
				return mCodeAccess.GetComponent<RectTransform>("SkillGroup");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform ModificationGroup
		{
			get
			{
				// Parent for modification entries such as ItemInfoModificationEntryView.
				return mCodeAccess.GetComponent<RectTransform>("ModificationGroup");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The state bar background.</value>
		public Image StateBarBackground
		{
			get
			{
				return mCodeAccess.GetComponent<Image>("StateBarBackground");
			}
		}

		/// <summary>
		/// Gets the Image.
		/// </summary>
		/// <value>The state bar.</value>
		public Image StateBar
		{
			get
			{
				// The bar and its background are separate Images, so the fill can be changed
				// without touching the background.
				return mCodeAccess.GetComponent<Image>("StateBar");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_01
		{
			get
			{
				// Stat anchors are numbered 01 to 08 with two digits; each name must match the
				// prefab exactly, and there are exactly eight.
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_01");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_02
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_02");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_03
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_03");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_04
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_04");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_05
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_05");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_06
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_06");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_07
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_07");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform AnchorStat_08
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("AnchorStat_08");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The mod text.</value>
		public ITextMeshProUGUIAccess ModText
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ModText");
			}
		}

		/// <summary>
		/// Gets the CanvasGroup.
		/// </summary>
		/// <value>The CanvasGroup.</value>
		public CanvasGroup CanvasGroup
		{
			get
			{
				// CanvasGroup on the panel, used to change alpha or interaction for the whole
				// tooltip at once.
				return mCodeAccess.GetComponent<CanvasGroup>("CanvasGroup");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The ammo group.</value>
		public RectTransform AnchorAmmo
		{
			get
			{
				// Anchor for an ammo stat entry such as ItemInfoStatAmmoEntryView.
				return mCodeAccess.GetComponent<RectTransform>("AnchorAmmo");
			}
		}

	}

}
