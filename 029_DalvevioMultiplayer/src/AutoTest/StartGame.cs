/*
 * Fires StartGame on activation without waiting. The inherited OnUpdate ends the step on that same
 * update.
 */
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class StartGame : Process
  {
    #region override 

    protected override void OnActivated()
    {
      MultiplayerManager.StartGame();
    }
    #endregion
  }
}
