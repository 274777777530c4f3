/*
 * Requests leaving the current game when activated and reports Running on every update until the
 * promise's Then callback sets the left flag.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class LeaveGame : Process
  {
    #region fields

    private bool mGameLeft;
    #endregion

    #region override 

    protected override void OnActivated()
    {
      MultiplayerManager
        .LeaveGame()
        .Then(action =>
        {
          mGameLeft = true;
        });
    }

    protected override ProcessState OnUpdate(IDeltaTime delta)
    {
      if (mGameLeft)
      {
        return ProcessState.Terminated;
      }
      return ProcessState.Runnning;
    }
    #endregion
  }
}
