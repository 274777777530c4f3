/*
 * Copies a codified object's GameObject into a sibling under the same parent, optionally
 * activating the copy first.
 */
using UnityEngine;
using Codify;

namespace RENSAREN.Client.UIController
{
    public static class CodifiedGameObjectExtensions
    {
        public static GameObject Clone(this ICodifiedGameObject self)
        {
            var gameObject = Object.Instantiate(self.gameObject);
            // Passing false keeps the copy's stored local position, rotation and scale rather than
            // preserving its world placement.
            gameObject.transform.SetParent(self.gameObject.transform.parent, false);
            return gameObject;
        }

        public static GameObject CloneAndActivate(this ICodifiedGameObject self)
        {
            var gameObject = Object.Instantiate(self.gameObject);
            gameObject.SetActive(true);
            gameObject.transform.SetParent(self.gameObject.transform.parent, false);
            return gameObject;
        }
    }
}
