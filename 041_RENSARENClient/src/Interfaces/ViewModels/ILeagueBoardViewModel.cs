using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	/// <summary>
	/// view model for content in league board
	/// </summary>
	public interface ILeagueBoardViewModel : ISimpleLeaderBoardViewModel
	{
		/// <summary>
		/// Tier presentation values are plain members, while TopEntry is observable and can change.
		/// </summary>
		Color TierColor { get; }
		string TierIconPath { get; }
		string TierName { get; }
		IObservableValue<int> TopEntry { get; }
	}
}
