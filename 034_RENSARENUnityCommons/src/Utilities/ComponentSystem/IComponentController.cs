/*
 * Controller side of a two-way link: Component points to an IUnityComponent, whose Controller
 * points back.
 */
namespace RENSAREN.UnityCommons.Utilities.ComponentSystem
{
    public interface IComponentController
    {
        IUnityComponent Component { get; set; }
    }
}
