/*
 * Callback interface notified through OnMissionStart when a mission starts.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface IMissionStartLIstener
    {
        void OnMissionStart();
    }
}
