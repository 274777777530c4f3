/*
 * Disposable spawn candidate: an observable-variable selection flag, a Select call, and the
 * candidate's character, spawn info and faction.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.Visualization.Spawning;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ISpawnCandidateViewModel : IDisposable
	{
		IObservableVariable<bool> IsSelected { get; }

        void Select ();

		ICharacterViewModel Character { get; }

		SpawnCandidateInfo Info { get; }

        IFactionData Faction { get; }
	}
}
