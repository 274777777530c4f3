/*
 * Component side of the link, holding a settable reference to its controller.
 */
namespace RENSAREN.UnityCommons.Utilities.ComponentSystem
{
    public interface IUnityComponent
    {
        IComponentController Controller { get; set; } 
    }
}
