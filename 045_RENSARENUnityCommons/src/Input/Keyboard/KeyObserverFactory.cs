/*
 * Each CreateObserver call returns a new KeyObserver with its own active flag and subscriber
 * lists.
 */
using RENSAREN.UnityCommons.Interfaces.Input.Keyboard;

namespace RENSAREN.UnityCommons.Input.Keyboard
{
    public class KeyObserverFactory : IKeyObserverFactory
    {
        #region IKeyObserverFactory Members

        public IModifyableKeyObserver CreateObserver()
        {
            return new KeyObserver();
        }

        #endregion
    }
}
