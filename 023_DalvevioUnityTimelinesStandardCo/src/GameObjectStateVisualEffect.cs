/*
 * Switches one game object on or off when a timeline executes this effect, then reports the effect
 * finished to that timeline even when no object is set. Resetting puts the object into the
 * opposite of DesiredState, which undoes what executing did. Both paths choose their action by
 * switching on DesiredState.
 */
using System;

using Dalvevio.Unity.Timelines.Interfaces;

using UnityEngine;

namespace Dalvevio.Unity.Timelines.StandardComponents
{
    public class GameObjectStateVisualEffect : MonoBehaviour, IVisualEffect
    {
        public GameObjectState DesiredState;

        public GameObject ObjectToAffect;

        public void Execute (ITimeline timeline, object programmingEnvironment)
        {
            if (ObjectToAffect != null)
            {
                var function = GetFunction ();
                function (ObjectToAffect);
            }
            else
                Debug.LogError (string.Format ("No gameobject set on {0}", this.name));

            // This is reported on both branches, so a missing object logs an error without
            // stalling the timeline.
            timeline.EffectFinished (this);
        }

        public void ResetAndDeactivate ()
        {
            switch (DesiredState)
            {
                case GameObjectState.Activate:
                    ObjectToAffect.SetActive (false);
                    break;
                case GameObjectState.Deactivate:
                    ObjectToAffect.SetActive (true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException ("DesiredState", string.Format ("{0} unkown, did somebody forget to implement it?", DesiredState));
            }
        }


        /// <summary>
        /// Maps DesiredState to a SetActive call; for example, Deactivate gives go =&gt;
        /// go.SetActive(false), and an undefined enum value throws.
        /// </summary>
        private Action<GameObject> GetFunction ()
        {
            switch (DesiredState)
            {
                case GameObjectState.Activate:
                    return go => go.SetActive (true);
                case GameObjectState.Deactivate:
                    return go => go.SetActive (false);
                default:
                    throw new ArgumentOutOfRangeException ("DesiredState", string.Format ("{0} unkown, did somebody forget to implement it?", DesiredState));
            }
        }
    }
}
