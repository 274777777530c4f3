/*
 * A target that receives a single call to start the mission.
 */
namespace RENSAREN.Client.Interfaces.Mission
{
    public interface IMissionInstanceCommunicationTarget
    {
        void StartMission();
    }
}
