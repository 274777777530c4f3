/*
 * Extends the logic mission-ready event with the client's mission instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace RENSAREN.Client.Mission
{
    public class ClientMissionReadyEvent : LogicMissionReadyEvent
    {
        public IMissionInstance MissionInstance;
    }
}
