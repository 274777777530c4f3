/*
 * Trigger identity: a string id and whether the trigger starts suspended.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IIdentifieableTrigger {
        string Id { get; }
        bool SuspendedOnStart { get; }
    }
}
