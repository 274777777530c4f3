namespace RENSAREN.Client.Mission.ResourceLoading
{
    using System;

    using RENSAREN.Client.Interfaces.Tutorial;
    using RENSAREN.Client.Tutorial;

    /// <summary>
    /// The reset mission tutorial action receiver.
    /// </summary>
    public class ResetMissionTutorialActionReceiver : IDisposable
    {
        /// <summary>
        /// Owned only for swapping its receiver on dispose.
        /// </summary>
        private readonly IReactiveTutorialSystem mTutorialSystem;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResetMissionTutorialActionReceiver"/> class.
        /// </summary>
        /// <param name="tutorialSystem">
        /// The tutorial system.
        /// </param>
        public ResetMissionTutorialActionReceiver(IReactiveTutorialSystem tutorialSystem)
        {
            this.mTutorialSystem = tutorialSystem;
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Disposing replaces the current mission receiver with
            // InvalidMissionTutorialActionReceiver, so tutorial actions stop reaching this
            // mission.
            this.mTutorialSystem.Set(new InvalidMissionTutorialActionReceiver());
        }
    }
}
