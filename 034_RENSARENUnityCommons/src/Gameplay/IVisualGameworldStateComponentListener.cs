/*
 * Told about a gameworld state change by id, with the delta and the new value given as floats.
 */
namespace RENSAREN.UnityCommons.Gameplay {
    public interface IVisualGameworldStateComponentListener {
        void OnGameworldStateChanged(int id, float delta, float newValue);
    }
}
