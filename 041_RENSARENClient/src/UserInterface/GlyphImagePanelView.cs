using System;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the plain glyph image prefab, which has a single named Image part.
	/// </summary>
	public class GlyphImagePanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'GlyphImagePanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public GlyphImagePanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'GlyphImagePanelView'.
		/// </summary>
		public GlyphImagePanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/GlyphImagePanel"))) {}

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

	}

}
