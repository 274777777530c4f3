using System;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the yes/no dialog prefab: its buttons, texts and the anchors for the confirm and
	/// cancel glyphs.
	/// </summary>
	public class ConfirmOrCancelDialogView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'ConfirmOrCancelDialogView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public ConfirmOrCancelDialogView(GameObject instance)
		{
			// The root of the instance must carry a CodeAccess.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'ConfirmOrCancelDialogView'.
		/// </summary>
		public ConfirmOrCancelDialogView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/ConfirmOrCancelDialog"))) {}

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
		/// Gets the JANButton.
		/// </summary>
		/// <value>The JANButton.</value>
		public JANButton NoButton
		{
			get
			{
				// Button and label are separate parts. Set the text through NoText, not through
				// the button.
				return mCodeAccess.GetComponent<JANButton>("NoButton");
			}
		}

		/// <summary>
		/// Gets the JANButton.
		/// </summary>
		/// <value>The JANButton.</value>
		public JANButton YesButton
		{
			get
			{
				// As with the No side, the label lives in YesText.
				return mCodeAccess.GetComponent<JANButton>("YesButton");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The description text.</value>
		public ITextMeshProUGUIAccess DescriptionText
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("DescriptionText");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The yes text.</value>
		public ITextMeshProUGUIAccess YesText
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("YesText");
			}
		}

		/// <summary>
		/// Gets the ITextMeshProUGUIAccess.
		/// </summary>
		/// <value>The no text.</value>
		public ITextMeshProUGUIAccess NoText
		{
			get
			{
				return mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("NoText");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform ConfirmGlyphAnchor
		{
			get
			{
				// Empty anchor for placing the confirm glyph. Nothing here creates the glyph
				// itself.
				return mCodeAccess.GetComponent<RectTransform>("ConfirmGlyphAnchor");
			}
		}

		/// <summary>
		/// Gets the RectTransform.
		/// </summary>
		/// <value>The RectTransform.</value>
		public RectTransform CancelGlyphAnchor
		{
			get
			{
				return mCodeAccess.GetComponent<RectTransform>("CancelGlyphAnchor");
			}
		}

	}

}
