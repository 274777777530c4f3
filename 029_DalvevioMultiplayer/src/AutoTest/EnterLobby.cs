/*
 * Asks the manager to create a lobby when the step activates. The step keeps running until the
 * returned promise's Then callback sets the entered flag.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class EnterLobby : Process
  {
    #region fields

    private bool mLobbyEntered;
    #endregion

    #region override 

    protected override void OnActivated()
    {
      // Cleared on activation so this attempt waits for its own callback.
      mLobbyEntered = false;

      MultiplayerManager
        .CreateLobby()
        .Then(action =>
        {
          mLobbyEntered = true;
        });
    }

    protected override ProcessState OnUpdate(IDeltaTime delta)
    {
      if (mLobbyEntered)
      {
        return ProcessState.Terminated;
      }
      return ProcessState.Runnning;
    }
    #endregion
  }
}
