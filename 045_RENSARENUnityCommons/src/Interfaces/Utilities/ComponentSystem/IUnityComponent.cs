/*
 * Links a Unity-side component to its logic controller through a settable Controller.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
    /// <summary>
    /// Visual component
    /// </summary>
    public interface IUnityComponent
    {
        IComponentController Controller { get; set; }
    }
}
