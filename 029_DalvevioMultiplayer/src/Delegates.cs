/*
 * Declares parameterless void delegate types for multiplayer lifecycle notifications.
 */
namespace Dalvevio.Multiplayer
{
  public delegate void AllPlayerReadyDelegate();
  public delegate void GameInitiatedDelegate();
  public delegate void GameStartedDelegate();
  public delegate void GameStopDelegate();
}
