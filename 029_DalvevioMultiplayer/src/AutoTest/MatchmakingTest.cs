/*
 * Builds shorter queues that exercise only lobby and matchmaking. The host variant enters a lobby,
 * starts matchmaking and leaves. The client variant starts matchmaking, polls until the manager's
 * state is InLobby, then leaves. Each empty lambda becomes a CodeSnippet step that ends on its
 * first update, so it adds no waiting.
 */
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Multiplayer.AutoTest
{
  public class MatchmakingTest
  {
    public static Process CreateTestAsHost()
    {
      var queue = new ProcessQueue();
      queue.Add(() =>
      {
        Logger.Debug.Info("**************************");
        Logger.Debug.Info("MatchmakingTest as Host");
      });
      queue.Add(new EnterLobby());
      queue.Add(() =>
      {
      });
      queue.Add(new StartMatchmaking());
      queue.Add(() =>
      {
      });
      queue.Add(new LeaveLobby());
      return queue;
    }

    public static Process CreateTestAsClient()
    {
      var queue = new ProcessQueue();
      queue.Add(() =>
      {
        Logger.Debug.Info("**************************");
        Logger.Debug.Info("MatchmakingTest as Client");
      });
      queue.Add(new StartMatchmaking());
      queue.Add(() =>
      {
        return Process.MultiplayerManager.CurrentState == MultiplayerState.InLobby;
      });
      queue.Add(() =>
      {
      });
      queue.Add(new LeaveLobby());
      return queue;
    }
  }
}
