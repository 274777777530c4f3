/*
 * Returns a Unity object's name with every space character removed.
 */
using UnityEngine;

namespace Dalvevio.Unity
{
	public static class UnityObjectExtensions
	{
		public static string NameWithoutSpaces(this Object self)
		{
			return self.name.Replace(" ", "");
		}
	}
}
