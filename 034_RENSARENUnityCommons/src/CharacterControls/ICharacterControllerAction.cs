/*
 * An action on a character controller, advanced through Update by a delta time.
 */
namespace RENSAREN.UnityCommons.CharacterControls {
    public interface ICharacterControllerAction {
        void Update(float deltaTime);
    }
}
