/*
 * Observes one gameworld status value: it supplies that value's id and receives each new integer
 * value.
 */
namespace RENSAREN.UnityCommons.Gameplay {
    public interface IGameworldStatusValueObserver {
        int GameworldStatusValueId { get; }

        void UpdateStatusValue(int newValue);
    }
}
