/*
 * Builds the slash-joined names of an object's ancestors, excluding the object itself. For
 * example, C under A/B gives "A/B/", and a root object gives "".
 */
using UnityEngine;

namespace Dalvevio.Unity
{
	public static class GameObjectExtensions
	{
		public static string GetFullHierarchyPath(this GameObject gameObject)
		{
			var ancestor = gameObject.transform.parent != null ? gameObject.transform.parent.gameObject : null;
			var fullPath = "";

			while (ancestor != null)
			{
				fullPath = ancestor.name + "/" + fullPath;
				ancestor = ancestor.transform.parent != null ? ancestor.transform.parent.gameObject : null;
			}

			return fullPath;
		}
	}
}
