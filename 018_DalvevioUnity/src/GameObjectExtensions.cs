using UnityEngine;

namespace Dalvevio.Unity
{
	public static class GameObjectExtensions
	{
		public static string GetFullHierarchyPath(this GameObject obj)
		{
			// The path holds only the parents and ends with a slash: Button under Root/Panel gives
			// "Root/Panel/", and a root object gives "".
			var path = obj.transform.parent != null ? obj.transform.parent.gameObject : null;
			var fullPath = "";

			while (path != null)
			{
				fullPath = path.name + "/" + fullPath;
				path = path.transform.parent != null ? path.transform.parent.gameObject : null;
			}

			return fullPath;
		}
	}
}
