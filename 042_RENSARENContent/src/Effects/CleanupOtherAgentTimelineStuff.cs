/*
 * Destroys every child of the grandparent except this object's parent, which removes the sibling
 * branches next to it, then finishes the effect.
 */
namespace RENSAREN.Content.Effects
{
    using System.Linq;
    using UnityEngine;

    public class CleanupOtherAgentTimelineStuff : BaseEffect
    {
        protected override void EffectExecute()
        {
            var parent = gameObject.transform.parent;
            var grandParent = parent.transform.parent;

            foreach(var child in grandParent.Cast<Transform>().Where(child => child != parent))
            {
                Object.Destroy(child.gameObject);
            }

            Finish();
        }
    }
}
