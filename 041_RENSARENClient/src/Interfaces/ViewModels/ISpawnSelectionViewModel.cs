/*
 * Disposable spawn selection exposing its candidates, each slot an observable value holding a
 * candidate model.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ISpawnSelectionViewModel : IDisposable
	{
		IEnumerable<IObservableValue<ISpawnCandidateViewModel>> Candidates { get; }
	}
}
