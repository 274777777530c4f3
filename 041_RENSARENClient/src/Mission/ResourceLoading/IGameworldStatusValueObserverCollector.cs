/*
 * Gathers status value observers and returns them as an enumerable.
 */
using RENSAREN.UnityCommons.Gameplay;
using System.Collections.Generic;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public interface IGameworldStatusValueObserverCollector
    {
        IEnumerable<IGameworldStatusValueObserver> CollectObservers();
    }
}
