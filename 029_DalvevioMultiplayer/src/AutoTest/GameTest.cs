using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Multiplayer.AutoTest
{
	public class GameTest
	{
		/// <summary>
		/// Creates a entire game test play through as host.
		/// </summary>
		public static Process CreateTestAsHost()
		{
			var queue = new ProcessQueue();

			queue.Add(() =>
			{
				Logger.Debug.Info("");
				Logger.Debug.Info("**************************");
				Logger.Debug.Info("* GameTest as Host");
				Logger.Debug.Info("**************************");
			});

			// enter lobby
			queue.Add(new EnterLobby());
			// Empty step; it runs and ends in the same update.
			queue.Add(() =>
			{
			});

			// start matchmaking
			queue.Add(new StartMatchmaking());
			queue.Add(() =>
			{
			});

			// wait until client has joined
			queue.Add(() =>
			{
				// User 1 is taken to be the joining client; the host waits until that user is
				// connected.
				return Process.MultiplayerManager.IsConnected(Process.MultiplayerManager.GetUser(1));
			});

			queue.Add(new Wait(1.0f));

			// start game
			queue.Add(new StartGame());

			// wait for state change
			queue.Add(() =>
			{
				// StartGame does not wait, so the state is polled here until the game is running.
				return Process.MultiplayerManager.CurrentState == MultiplayerState.InGame;
			});

			// play (wait for all players to be ready)
			queue.Add(new WaitForOtherPlayer());

			queue.Add(new Wait(1.0f));

			// leave game
			queue.Add(new LeaveGame());
			queue.Add(() =>
			{
			});

			queue.Add(new Wait(1.0f));

			// leave lobby
			queue.Add(new LeaveLobby());

			queue.Add(() =>
			{
				Logger.Debug.Info("**************************");
				Logger.Debug.Info("* GameTest as Host Done");
				Logger.Debug.Info("**************************");
			});

			return queue;
		}

		/// <summary>
		/// Creates a entire game test play through as Client.
		/// </summary>
		public static Process CreateTestAsClient()
		{
			var queue = new ProcessQueue();

			queue.Add(() =>
			{
				Logger.Debug.Info("");
				Logger.Debug.Info("**************************");
				Logger.Debug.Info("* GameTest as Client");
				Logger.Debug.Info("**************************");
			});

			// start matchmaking
			queue.Add(new StartMatchmaking());
			// The client waits until it is in the lobby, not only until matchmaking reports done.
			queue.Add(() =>
			{
				return Process.MultiplayerManager.CurrentState == MultiplayerState.InLobby;
			});
			queue.Add(() =>
			{
			});

			// wait for state change
			queue.Add(() =>
			{
				return Process.MultiplayerManager.CurrentState == MultiplayerState.InGame;
			});

			// play (wait for all players to be ready)
			queue.Add(new WaitForOtherPlayer());

			// leave game
			queue.Add(new LeaveGame());
			queue.Add(() =>
			{
			});

			// wait for state change
			queue.Add(() =>
			{
				// Waits for the host to leave first so the client does not leave the lobby before
				// the host does.
				return !Process.MultiplayerManager.CurrentLobby.HasHost();
			});

			// leave lobby
			queue.Add(new LeaveLobby());

			// wait for state change
			queue.Add(() =>
			{
				// Reset is finished only when the manager is back in Initialized, ready for the
				// next round.
				return Process.MultiplayerManager.CurrentState == MultiplayerState.Initialized;
			});
			queue.Add(() =>
			{
				Logger.Debug.Info("**************************");
				Logger.Debug.Info("* GameTest as Client Done");
				Logger.Debug.Info("**************************");
			});

			return queue;
		}
	}
}
