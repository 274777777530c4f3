using System;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Null implementation of the scripted mission controller interface.
    /// </summary>
    public class NullScriptedMissionController : IScriptedMissionController
    {
        #region IScriptedMissionController implementation

        /// <summary>
        /// Call this to start a scripted mission; will throw an exception by default.
        /// </summary>
        /// <param name="challengeId">The unique identifier of the challenge in the database.</param>
        public void StartScriptedMission(int challengeId)
        {
            // Always throws, so callers must not start scripted missions while this controller is
            // active.
            throw new InvalidOperationException("Starting challenges from missions is currently not supported");
        }

        #endregion
    }
}
