/*
 * Exposes an NGUI UITweener to the logic layer. Enabling or disabling the connector toggles the
 * tween component. Play enables it, rewinds it and plays it in the chosen direction, and Finished
 * subscriptions go straight to the tween's onFinished list.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.NGUI.Internal;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    public class TweenerLogicConnectionComponent : AnLogicConnectionComponent, ITweenerLogicConnectionComponent
    {
        [UsedImplicitly]
        public UITweener Target;

        [UsedImplicitly]
        void Start()
        {
            // When no Target is assigned, this logs the error with this component as context and
            // disables the MonoBehaviour.
            if (Target == null)
            {
                Debug.LogError(string.Format("No target for logic connector on '{0}' set", name), this);
                enabled = false;
            }
        }

        public override string TemplateName
        {
            get { return "Tweener"; }
        }


        protected override void Disable()
        {
            Target.enabled = false;
        }

        protected override void Enable()
        {
            Target.enabled = true;
        }

        public void Play(bool forward)
        {
            IsEnabled = true;
            // Rewinding first makes every Play start from the beginning, whatever the tween's
            // earlier progress.
            ResetTween();
            Target.Play(forward);
        }

        public void ResetTween()
        {
            Target.ResetToBeginning();
        }

        public event EventDelegate.Callback Finished
        {
            add { EventDelegate.Add(Target.onFinished, value); }
            remove { EventDelegate.Remove(Target.onFinished, value); }
        }
    }
}
