using System.Text;
using UnityEngine;

namespace Dalvevio.Unity.NGUI.Extensions
{
    /// <summary>
    /// Names a game object by its place in the hierarchy, for log messages.
    /// </summary>
    public static class GameObjectPathExtensions
    {
        /// <summary>
        /// The names from the root down to this object, joined by '/', e.g. "UI Root/Panel/Button".
        /// </summary>
        public static string PathToRoot(this GameObject self)
        {
            var path = new StringBuilder(self.name);
            for (var parent = self.transform.parent; parent != null; parent = parent.parent)
            {
                path.Insert(0, parent.name + "/");
            }
            return path.ToString();
        }
    }
}
