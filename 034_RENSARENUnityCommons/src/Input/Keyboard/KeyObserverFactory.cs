/*
 * Hands out a new KeyObserver on every call through either interface. Nothing is cached, so each
 * caller keeps the observer it receives.
 */
namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public class KeyObserverFactory : IKeyObserverFactory, Interfaces.Input.Keyboard.IKeyObserverFactory
    {
        public IModifyableKeyObserver CreateObserver()
        {
            return new KeyObserver();
        }

        Interfaces.Input.Keyboard.IModifyableKeyObserver Interfaces.Input.Keyboard.IKeyObserverFactory.CreateObserver()
        {
            return new KeyObserver();
        }
    }
}
