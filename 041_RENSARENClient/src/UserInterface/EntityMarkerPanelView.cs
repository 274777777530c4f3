using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps one instance of the entity marker prefab. Every named part is looked up through its
	/// CodeAccess, so renaming a part in the prefab breaks the matching property here.
	/// </summary>
	public class EntityMarkerPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;
		private IconView mIcon;

		/// <summary>
		/// Creates an instance for the 'EntityMarkerPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public EntityMarkerPanelView(GameObject instance)
		{
			// The instance must carry a CodeAccess on its root; every member below reads through
			// it.
			mCodeAccess = instance.GetComponent<CodeAccess>();
			// The Icon sub-view is built once, here, from the sub-access named "Icon", so the
			// prefab must contain it before construction.
			mIcon = new IconView(mCodeAccess.GetSubAccess("Icon").gameObject);
		}

		/// <summary>
		/// Creates an instance of the 'EntityMarkerPanelView'.
		/// </summary>
		public EntityMarkerPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/EntityMarkerPanel"))) {}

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
		/// Gets the UIRectAnchorTransform.
		/// </summary>
		/// <value>The UIRectAnchorTransform.</value>
		public UIRectAnchorTransform Anchor
		{
			get
			{
				// The lookup runs on every access and is not cached, so callers in hot paths may
				// want to keep the result.
				return mCodeAccess.GetComponent<UIRectAnchorTransform>("Anchor");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The ITextMeshProUGUIAccess.</value>
		public ITextMeshProUGUIAccess CTHValue
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("CTHValue");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform CTHDisplay
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("CTHDisplay");
			}
		}

		/// <summary>
		/// Gets the IconView.
		/// </summary>
		/// <value>The IconView.</value>
		public IconView Icon
		{
			get
			{
				return mIcon;
			}
		}

		/// <summary>
		/// View over the "Icon" sub-access. It is created only by the outer constructor, so it
		/// shares the outer panel's lifetime.
		/// </summary>
		public class IconView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			/// <summary>
			/// Creates an instance for the 'IconView'.
			/// </summary>
			/// <param name="instance">The instance.</param>
			public IconView(GameObject instance)
			{
				// Here the CodeAccess is the one on the sub-object, so names below resolve inside
				// the icon, not the whole marker.
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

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
			public Image Image
			{
				get
				{
					return mCodeAccess.GetComponent<Image>("Image");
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
					return mCodeAccess.GetComponent<CanvasGroup>("CanvasGroup");
				}
			}

			/// <summary>
			/// Gets the LoopScaleTween.
			/// </summary>
			/// <value>The LoopScaleTween.</value>
			public LoopScaleTween LoopScaleTween
			{
				get
				{
					return mCodeAccess.GetComponent<LoopScaleTween>("LoopScaleTween");
				}
			}

		}
	}

}
