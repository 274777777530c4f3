/*
 * A character action that tries to run and returns a bool result.
 */
namespace RENSAREN.UnityCommons.Animation {
    public interface IUnityCharacterAction {
        bool TryExecute();
    }
}
