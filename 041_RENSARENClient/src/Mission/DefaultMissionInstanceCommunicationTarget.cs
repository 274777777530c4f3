/*
 * Implements the mission communication target with a StartMission that does nothing when called.
 */
using RENSAREN.Client.Interfaces.Mission;

namespace RENSAREN.Client.Mission
{
    public class DefaultMissionInstanceCommunicationTarget : Interfaces.Mission.IMissionInstanceCommunicationTarget
    {
        public void StartMission()
        {
        }
    }
}
