/*
 * Plays an animation forward each time the panel raises OnShow. While initialized, the panel is
 * told to use non-default showing behaviour.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.Animations
{
    public class StartAnimationOnPanelShowBinding : IBinding
    {
        private readonly AParsedUserInterfaceBase mUi;
        private readonly IAnimationBinding mAnimation;

        public StartAnimationOnPanelShowBinding(AParsedUserInterfaceBase ui, IAnimationBinding animation)
        {
            mUi = ui;
            mAnimation = animation;
        }

        public void Dispose()
        {
            mUi.OnShow -= OnShow;
            mUi.UseNonDefaultShowingBehaviour = false;
        }

        public void Initialize()
        {
            // Subscription and the non-default flag go on together, and Dispose resets both.
            mUi.OnShow += OnShow;
            mUi.UseNonDefaultShowingBehaviour = true;
        }

        private void OnShow()
        {
            mAnimation.Start(AnimationDirection.Forward);
        }
    }
}
