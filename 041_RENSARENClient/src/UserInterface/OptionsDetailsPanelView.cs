/*
 * Wraps the options details panel from UI/MainMenu/OptionsDetailsPanel together with four child
 * views: the tooltip group and the apply, cancel and restore buttons. The constructor first takes
 * the root's CodeAccess, then asks it for a sub access for each child and wraps that child's
 * GameObject. The child views are built once and kept in fields, while the plain component
 * properties query CodeAccess again on every read. Button labels are read from the panel's own
 * CodeAccess, not from the child button views.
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
	public class OptionsDetailsPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		/// <summary>
		/// View over the tooltip child; it reads its text and raw image through the CodeAccess on
		/// the child GameObject, not through the panel's.
		/// </summary>
		public class TooltipGroupView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public ITextMeshProUGUIAccess TooltipText
			{
				get
				{
					return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("TooltipText");
				}
			}

			public RawImage TooltipImage
			{
				get
				{
					return this.mCodeAccess.GetComponent<RawImage>("TooltipImage");
				}
			}

			public TooltipGroupView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// View over the apply button child; its UIEventHandlers and JANButton keys are resolved in
		/// the child's own CodeAccess, so the same key names in the sibling button views do not
		/// clash.
		/// </summary>
		public class ApplyButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public UIEventHandlers UIEventHandlers
			{
				get
				{
					return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
				}
			}

			public JANButton JANButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("JANButton");
				}
			}

			public ApplyButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same shape as ApplyButtonView, bound to the cancel button child.
		/// </summary>
		public class CancelButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public UIEventHandlers UIEventHandlers
			{
				get
				{
					return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
				}
			}

			public JANButton JANButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("JANButton");
				}
			}

			public CancelButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		/// <summary>
		/// Same shape again, bound to the restore button child.
		/// </summary>
		public class RestoreButtonView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			public GameObject gameObject
			{
				get
				{
					return this.mCodeAccess.gameObject;
				}
			}

			public UIEventHandlers UIEventHandlers
			{
				get
				{
					return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
				}
			}

			public JANButton JANButton
			{
				get
				{
					return this.mCodeAccess.GetComponent<JANButton>("JANButton");
				}
			}

			public RestoreButtonView(GameObject instance)
			{
				this.mCodeAccess = instance.GetComponent<CodeAccess>();
			}
		}

		private CodeAccess mCodeAccess;

		/// <summary>
		/// The child views are set once in the constructor and never replaced, so the getters below
		/// return the same objects for the panel's lifetime.
		/// </summary>
		private OptionsDetailsPanelView.TooltipGroupView mTooltipGroup;

		private OptionsDetailsPanelView.ApplyButtonView mApplyButton;

		private OptionsDetailsPanelView.CancelButtonView mCancelButton;

		private OptionsDetailsPanelView.RestoreButtonView mRestoreButton;

		public GameObject gameObject
		{
			get
			{
				return this.mCodeAccess.gameObject;
			}
		}

		public RectTransform VerticalGroup
		{
			get
			{
				return this.mCodeAccess.GetComponent<RectTransform>("VerticalGroup");
			}
		}

		public ITextMeshProUGUIAccess Title
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Title");
			}
		}

		/// <summary>
		/// Label of the apply button, found under the panel's key ApplyButtonText rather than
		/// inside ApplyButton.
		/// </summary>
		public ITextMeshProUGUIAccess ApplyButtonText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("ApplyButtonText");
			}
		}

		public ITextMeshProUGUIAccess CancelButtonText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("CancelButtonText");
			}
		}

		public ITextMeshProUGUIAccess RestoreButtonText
		{
			get
			{
				return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("RestoreButtonText");
			}
		}

		public RectTransform GlyphsAnchor
		{
			get
			{
				return this.mCodeAccess.GetComponent<RectTransform>("GlyphsAnchor");
			}
		}

		public OptionsDetailsPanelView.TooltipGroupView TooltipGroup
		{
			get
			{
				return this.mTooltipGroup;
			}
		}

		public OptionsDetailsPanelView.ApplyButtonView ApplyButton
		{
			get
			{
				return this.mApplyButton;
			}
		}

		public OptionsDetailsPanelView.CancelButtonView CancelButton
		{
			get
			{
				return this.mCancelButton;
			}
		}

		public OptionsDetailsPanelView.RestoreButtonView RestoreButton
		{
			get
			{
				return this.mRestoreButton;
			}
		}

		public OptionsDetailsPanelView(GameObject instance)
		{
			this.mCodeAccess = instance.GetComponent<CodeAccess>();
			// Must come after the line above, because every child lookup goes through mCodeAccess;
			// each child view then fetches its own CodeAccess again from the GameObject that the
			// sub access reports.
			this.mTooltipGroup = new OptionsDetailsPanelView.TooltipGroupView(this.mCodeAccess.GetSubAccess("TooltipGroup").gameObject);
			this.mApplyButton = new OptionsDetailsPanelView.ApplyButtonView(this.mCodeAccess.GetSubAccess("ApplyButton").gameObject);
			this.mCancelButton = new OptionsDetailsPanelView.CancelButtonView(this.mCodeAccess.GetSubAccess("CancelButton").gameObject);
			this.mRestoreButton = new OptionsDetailsPanelView.RestoreButtonView(this.mCodeAccess.GetSubAccess("RestoreButton").gameObject);
		}

		/// <summary>
		/// Clones the prefab and passes the clone to the instance constructor, which then builds
		/// all four child views.
		/// </summary>
		public OptionsDetailsPanelView() : this(UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("UI/MainMenu/OptionsDetailsPanel")))
		{
		}
	}
}
