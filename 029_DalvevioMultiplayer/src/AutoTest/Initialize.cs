/*
 * Starts manager initialization on activation and reports Running until the promise's Then
 * callback marks it done. AutoTest places this step first in both of its queues.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class Initialize : Process
  {
    #region fields

    private bool mIsInitialized;
    #endregion

    #region override 

    protected override void OnActivated()
    {
      mIsInitialized = false;

      MultiplayerManager
        .Initialize()
        .Then(action =>
        {
          mIsInitialized = true;
        });
    }

    protected override ProcessState OnUpdate(IDeltaTime delta)
    {
      if (mIsInitialized)
      {
        return ProcessState.Terminated;
      }
      return ProcessState.Runnning;
    }
    #endregion
  }
}
