/*
 * Plays an animation forward each time the panel raises OnHide. While initialized, the panel is
 * told to use non-default hiding behaviour.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class StartAnimationOnPanelHideBinding : IBinding
    {
        private readonly AParsedUserInterfaceBase mUi;
        private readonly IAnimationBinding mAnimation;

        public StartAnimationOnPanelHideBinding(AParsedUserInterfaceBase ui, IAnimationBinding animation)
        {
            mUi = ui;
            mAnimation = animation;
        }

        public void Dispose()
        {
            mUi.OnHide -= OnHide;
            mUi.UseNonDefaultHidingBehaviour = false;
        }

        public void Initialize()
        {
            // The flag is switched on together with the subscription, and Dispose switches it back
            // to false.
            mUi.OnHide += OnHide;
            mUi.UseNonDefaultHidingBehaviour = true;
        }

        private void OnHide()
        {
            mAnimation.Start(AnimationDirection.Forward);
        }
    }
}
