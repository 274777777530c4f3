/*
 * Disposable search for one MatchType. StartSearchingForMatch returns a promise of the result and
 * StopSearchingForMatch ends the search. SetMatch takes a configuration and MakeReady takes no
 * arguments, while observable variables hold the time left and the match-found flag.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IMatchmakingSearchViewModel : IDisposable
	{
        IObservableVariable<float> TimeLeft { get; }

        IObservableVariable<bool> MatchFound { get; }

        MatchType MatchType { get; }

        void MakeReady();

        void SetMatch(MatchConfiguration match);

        void StopSearchingForMatch();

        IPromise<MatchMakingResult> StartSearchingForMatch();
	}
}
