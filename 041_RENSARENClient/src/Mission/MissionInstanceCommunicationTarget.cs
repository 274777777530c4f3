/*
 * Wraps another communication target. StartMission forwards to the wrapped target first and then
 * writes an info log. The log entry therefore appears only if the wrapped call returns without
 * throwing.
 */
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.Mission
{
    public class MissionInstanceCommunicationTarget : Interfaces.Mission.IMissionInstanceCommunicationTarget
    {
        #region Fields

        private readonly Interfaces.Mission.IMissionInstanceCommunicationTarget mWrappedTarget;

        #endregion

        #region Constructor

        public MissionInstanceCommunicationTarget(Interfaces.Mission.IMissionInstanceCommunicationTarget wrappedTarget)
        {
            mWrappedTarget = wrappedTarget;
        }

        #endregion

        #region Methods

        public void StartMission()
        {
            mWrappedTarget.StartMission();

            Logger.Info((LogMessage)"MissionInstanceCommunicationTarget: Mission started.");
        }

        #endregion
    }
}
