/*
 * Abstract Unity component base for observing one gameworld status value: subclasses supply the
 * value's id and react to each pushed update.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
    [IgnoreForCoverage]
    public abstract class AGameworldStatusValueObserverComponent : MonoBehaviour, IGameworldStatusValueObserver
    {
        public abstract int GameworldStatusValueId { get; }

        public abstract void UpdateStatusValue(int newValue);
    }
}
