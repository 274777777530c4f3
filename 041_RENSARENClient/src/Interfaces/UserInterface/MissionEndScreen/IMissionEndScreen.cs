/*
 * Declares four related contracts. One is a screen shown for a winning team id, and another is a
 * manager given winner, loser and a completion flag before Show. The last two are a disposable
 * show/hide state and a manager that collects states and disposables and steps through them.
 */
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen
{
	public interface IMissionEndScreen
	{
		void Show(ulong winningTeam);
		void Hide();
	}

	public interface IMissionEndScreenManager : IDisposable
	{
		void SetData(ulong winningTeamId, ulong losingTeamId, bool wasMatchCompleted);
		void Show();
	}

	public interface IMissionEndScreenState : IDisposable
	{
		void Show();
		void Hide();
	}

	public interface IMissionEndScreenStateManager : IDisposable
	{
		void Add(IMissionEndScreenState missionEndScreenState);
		void Add(IDisposable disposable);
		void Show();
		void Next();
	}
}
