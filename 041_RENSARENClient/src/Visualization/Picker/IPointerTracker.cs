/*
 * Disposable tracker that exposes four PointerPosition observables, split into pointer, cell,
 * entity and graph-node changes.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IPointerTracker : IDisposable
	{
		IObservablePosition<PointerPosition> PointerPositionChanges { get; }
		IObservablePosition<PointerPosition> CellPositionChanges { get; }
		IObservablePosition<PointerPosition> EntityChanges { get; }
		IObservablePosition<PointerPosition> GraphNodeChanges { get; }
	}
}
