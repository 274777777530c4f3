/*
 * Starts a scripted mission identified by an integer challenge id.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IScriptedMissionController
    {
        void StartScriptedMission(int challengeId);
    }
}
