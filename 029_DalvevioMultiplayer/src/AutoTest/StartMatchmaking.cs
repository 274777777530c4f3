/*
 * Starts matchmaking on activation and keeps reporting Running until the promise's Then callback
 * sets the completion flag. Both the host and the client game-test queues use this step.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class StartMatchmaking : Process
  {
    #region fields

    private bool mMatchmakingComplete;
    #endregion

    #region override 

    protected override void OnActivated()
    {
      MultiplayerManager
          .StartMatchmaking()
          .Then(action =>
          {
            mMatchmakingComplete = true;
          });
    }

    protected override ProcessState OnUpdate(IDeltaTime delta)
    {
      if (mMatchmakingComplete)
      {
        return ProcessState.Terminated;
      }
      return ProcessState.Runnning;
    }
    #endregion
  }
}
