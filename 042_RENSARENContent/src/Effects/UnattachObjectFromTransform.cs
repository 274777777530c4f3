/*
 * A timeline effect that takes ObjectToUnparent out of its hierarchy and reports itself finished
 * right away. ResetAndDeactivate restores the parent saved in Execute, but only when reset is set.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class UnattachObjectFromTransform : MonoBehaviour, IVisualEffect
    {
        public GameObject ObjectToUnparent;
        public bool reset;

        private Transform startParent;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            startParent = ObjectToUnparent.transform.parent;
            ObjectToUnparent.transform.parent = null;

            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
            if(reset)
                ObjectToUnparent.transform.parent = startParent;
        }
    }
}
