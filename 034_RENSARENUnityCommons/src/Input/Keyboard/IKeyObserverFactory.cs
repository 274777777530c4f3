/*
 * Creates key observers, returned as the modifiable variant that can be toggled and updated.
 */
namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public interface IKeyObserverFactory
    {
        IModifyableKeyObserver CreateObserver();
    }
}
