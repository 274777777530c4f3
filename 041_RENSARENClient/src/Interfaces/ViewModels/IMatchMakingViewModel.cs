/*
 * Disposable matchmaking controller that exposes the current search and readiness as observables,
 * with start, abort and ready actions.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IMatchMakingViewModel : IDisposable
	{
        // current state

        IObservableVariable<IMatchmakingSearchViewModel> CurrentSearch { get; }

        IObservableValue<bool> IsReady { get; }

        // actions

        void StartMatchmaking(MatchType matchType);

        /// <summary>
        /// Takes no match type, unlike StartMatchmaking.
        /// </summary>
        void AbortMatchmaking();

        void ReadyClient();
	}
}
