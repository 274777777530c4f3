/*
 * Enumerates three states: GameStopped, GameInitated and GameStarted.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public enum GameState
    {
        GameStopped,
        GameInitated,
        GameStarted
    }
}
