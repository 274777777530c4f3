/*
 * Creates a key observer that can be toggled, updated and disposed.
 */
namespace RENSAREN.UnityCommons.Interfaces.Input.Keyboard
{
    public interface IKeyObserverFactory
    {
        IModifyableKeyObserver CreateObserver();
    }
}
