/*
 * Adds show and hide animation to the panel. SetData builds an AnimationRepository on the given
 * update dispatcher, binds the intro and outro tweeners to this panel and initializes it. Dispose
 * releases the repository before the base disposal.
 */
using RENSAREN.Client.Interfaces.UserInterface.UpcomingDisplayPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.UpcomingDisplayPanel
{
    public partial class UpcomingDisplayPanelLogic : IUpcomingDisplayPanel
    {
        /// <summary>
        /// Stays null until SetData runs, which is why Dispose checks it before use.
        /// </summary>
        private AnimationRepository mAnimations;

        public void SetData(IUpdateDispatcher updateDispatcher)
        {
            // Each call builds a new repository and replaces the field's previous one.
            mAnimations = new AnimationRepository(updateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mAnimations.Initialize();
        }

        #region IDisposable implementation

        public override void Dispose()
        {
            if (mAnimations != null) mAnimations.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
