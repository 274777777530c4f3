/*
 * Starts a quick-start mission on the map given by name.
 */
namespace RENSAREN.Client.Commands
{
    public interface IDebugMissionStarter
    {
        void StartQuickStartMission( string mapname );
    }
}
