namespace RENSAREN.UnityCommons.Animation {
    /// <summary>
    /// Unity side of a battle character: an entity controller that also moves, takes cover and
    /// plays the character's animations.
    /// </summary>
    public interface IUnityCharacterController : IUnityEntityController {
    }
}
