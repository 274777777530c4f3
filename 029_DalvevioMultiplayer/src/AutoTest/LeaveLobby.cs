/*
 * Leaves the lobby by calling the manager's Reset with the tag "LeaveLobby" on activation. The
 * step then stays Running until that promise's Then callback sets the flag.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class LeaveLobby : Process
  {
    #region fields

    private bool mLobbyLeft;
    #endregion

    #region override 

    protected override void OnActivated()
    {
      mLobbyLeft = false;
      MultiplayerManager
        .Reset("LeaveLobby")
        .Then(action =>
        {
          mLobbyLeft = true;
        });
    }

    protected override ProcessState OnUpdate(IDeltaTime delta)
    {
      if (mLobbyLeft)
      {
        return ProcessState.Terminated;
      }
      return ProcessState.Runnning;
    }
    #endregion
  }
}
