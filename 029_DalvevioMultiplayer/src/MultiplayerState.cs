/*
 * Stages of the multiplayer manager's CurrentState, from startup through lobby, matchmaking and
 * game to leaving; Uninitialized is zero, the enum default.
 */
namespace Dalvevio.Multiplayer
{
    public enum MultiplayerState
    {
        Uninitialized = 0,
        Initializing,
        Initialized,
        InitiatingLobby,
        InLobby,
        StartMatchmaking,
        Matchmaking,
        InitiatingLobbyMatchmaking,
        StopMatchmaking,
        InitiatingGame,
        InGame,
        LeavingGame,
        LeavingLobby        
    }
}
