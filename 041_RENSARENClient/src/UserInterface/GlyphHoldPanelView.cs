using System;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the glyph prefab shown while an input is being held, with its image and its fill.
	/// </summary>
	public class GlyphHoldPanelView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;

		/// <summary>
		/// Creates an instance for the 'GlyphHoldPanelView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public GlyphHoldPanelView(GameObject instance)
		{
			// Requires a CodeAccess on the instance root.
			mCodeAccess = instance.GetComponent<CodeAccess>();
		}

		/// <summary>
		/// Creates an instance of the 'GlyphHoldPanelView'.
		/// </summary>
		public GlyphHoldPanelView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/GlyphHoldPanel"))) {}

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
		/// Gets the Image.
		/// </summary>
		/// <value>The Image.</value>
		public Image FillProgress
		{
			get
			{
				// A separate Image from "Image", used for the hold progress; both names must exist
				// in the prefab.
				return mCodeAccess.GetComponent<Image>("FillProgress");
			}
		}

	}

}
