/*
 * A character state with enter and exit hooks, an Update that takes a delta, and a ToRagdoll
 * check.
 */
namespace RENSAREN.UnityCommons.Animation {
    public interface IUpdatableCharacterState {
        void OnEnter();
        void OnExit();
        void Update(float delta);
        bool ToRagdoll();
    }
}
