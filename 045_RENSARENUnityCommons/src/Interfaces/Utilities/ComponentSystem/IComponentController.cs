namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
    /// <summary>
    /// Logic controller for Unity components
    /// </summary>
    public interface IComponentController
    {
        /// <summary>
        /// Visual component the controller is paired with.
        /// </summary>
        IUnityComponent Component { get; set; }
    }
}
