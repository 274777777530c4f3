using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the input action info panel. It nests an entry view, and the entry nests a hold glyph
	/// view.
	/// </summary>
	public class InputActionInfoPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;
		private ActionEntryView mActionEntry;

		/// <summary>
		/// Creates an instance for the 'InputActionInfoPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public InputActionInfoPanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
			// The nested chain is built eagerly in this order: outer access, then "ActionEntry",
			// then "HoldGlyph" inside it. A missing link fails during construction.
			mActionEntry = new ActionEntryView(mCodeAccess.GetSubAccess("ActionEntry").gameObject);
		}

		/// <summary>
		/// Creates an instance of the 'InputActionInfoPanelView'.
		/// </summary>
		public InputActionInfoPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/InputActionInfoPanel"))) {}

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
		/// Gets the ActionEntryView.
		/// </summary>
		/// <value>The ActionEntryView.</value>
		public ActionEntryView ActionEntry
		{
			get
			{
				return mActionEntry;
			}
		}

		/// <summary>
		/// Only the single "ActionEntry" found inside the prefab is wrapped. Further entries need
		/// views of their own.
		/// </summary>
		public class ActionEntryView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;
			private HoldGlyphView mHoldGlyph;

			/// <summary>
			/// Creates an instance for the 'ActionEntryView'.
			/// </summary>
			/// <param name="instance">The instance.</param>
			public ActionEntryView(GameObject instance)
			{
				// Names below resolve against the entry's own CodeAccess.
				mCodeAccess = instance.GetComponent<CodeAccess>();
				// "HoldGlyph" is looked up inside the entry, not in the outer panel.
				mHoldGlyph = new HoldGlyphView(mCodeAccess.GetSubAccess("HoldGlyph").gameObject);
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
			public Image Glyph
			{
				get
				{
					return mCodeAccess.GetComponent<Image>("Glyph");
				}
			}

			/// <summary>
			/// Gets the ITextMeshProUGUIAccess.
			/// </summary>
			/// <value>The ITextMeshProUGUIAccess.</value>
			public ITextMeshProUGUIAccess GlyphInfo
			{
				get
				{
					return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("GlyphInfo");
				}
			}

			/// <summary>
			/// Gets the ITextMeshProUGUIAccess.
			/// </summary>
			/// <value>The ITextMeshProUGUIAccess.</value>
			public ITextMeshProUGUIAccess GameAction
			{
				get
				{
					return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("GameAction");
				}
			}

			/// <summary>
			/// Gets the HoldGlyphView.
			/// </summary>
			/// <value>The HoldGlyphView.</value>
			public HoldGlyphView HoldGlyph
			{
				get
				{
					return mHoldGlyph;
				}
			}

			/// <summary>
			/// Wraps the hold glyph inside one entry and exposes its fill image.
			/// </summary>
			public class HoldGlyphView : ICodifiedGameObject
			{
				private CodeAccess mCodeAccess;

				/// <summary>
				/// Creates an instance for the 'HoldGlyphView'.
				/// </summary>
				/// <param name="instance">The instance.</param>
				public HoldGlyphView(GameObject instance)
				{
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
				public Image FillProgress
				{
					get
					{
						return mCodeAccess.GetComponent<Image>("FillProgress");
					}
				}

			}
		}
	}

}
