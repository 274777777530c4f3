/*
 * Paged leaderboard model: an observable entry collection and more-available flag, page population
 * by range and entity id, and an asynchronous Score lookup by identity Guid.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;


namespace RENSAREN.Client.Interfaces.ViewModels
{
	/// <summary>
	/// view model for content in league board
	/// </summary>
	public interface ISimpleLeaderBoardViewModel
	{

		IObservableCollection<LeagueBoardEntry> Entries { get; }
		IObservableValue<bool> MoreAvailable { get; }

		void PopulatePage(int pageStart, int pageEnd, string entityId);

		IPromise<Score> GetEntryForIdentity(Guid identity);
	}
}
