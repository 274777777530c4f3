using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gear
{
	/// <summary>
	/// Enables / disables a game object depending on the presence (or absence) of a given tag in the given tag set.
	/// </summary>
	public class VisualGearTagRestriction : MonoBehaviour
	{
		public enum TagFunction
		{
			/// <summary>
			/// The tag set must contain the tag set on the MonoBehaviour.
			/// </summary>
			HasTag,

			/// <summary>
			/// The tag set must not contain the tag set on the MonoBehaviour.
			/// </summary>
			DoesNotHaveTag
		}

		public TagFunction Function;

		public string Tag;

		/// <summary>
		/// Shows the object only when the tag test passes, for both functions. Tag is matched
		/// exactly and is case sensitive.
		/// </summary>
		public void UpdateTags(HashSet<string> tags)
		{
			switch( Function )
			{
				case TagFunction.HasTag:
					gameObject.SetActive( tags.Contains( Tag ) );
					break;
				case TagFunction.DoesNotHaveTag:
					gameObject.SetActive( !tags.Contains( Tag ) );
					break;
				default:
					// Only reached if the enum gains a value that has no case here.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
