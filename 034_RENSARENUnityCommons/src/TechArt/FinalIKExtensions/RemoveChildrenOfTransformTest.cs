/*
 * Destroys every child of the first transform whose name contains TransformName, and returns false
 * when no such transform exists so that a chain stops.
 */
using System.Linq;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt.FinalIKExtensions
{
    public class RemoveChildrenOfTransformTest : ASetFinalIkParameterBehaviour
    {
        public string TransformName = "_anchor_handR";

        public override bool Execute(GameObject target)
        {
            var weapon = target.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.Contains(TransformName));
            if (weapon != null)
            {
                // Destroy is deferred to the end of the frame, so childCount stays the same
                // throughout this loop.
                for (int i = weapon.childCount-1; i >= 0; i--)
                {
                    Destroy(weapon.GetChild(i).gameObject);
                }
                return true;
            }

            return false;
        }
    }
}
