/*
 * Two connection states of the game client: disconnected or connected.
 */
namespace RENSAREN.Client
{
    public enum GameClientState
    {
        Disconnected,

        Connected,
    }
}
