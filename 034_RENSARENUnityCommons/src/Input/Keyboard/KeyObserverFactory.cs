namespace RENSAREN.UnityCommons.Input.Keyboard
{
    /// <summary>
    /// Makes a new KeyObserver for each key the keyboard controller registers.
    /// </summary>
    public class KeyObserverFactory : IKeyObserverFactory
    {
        public IModifyableKeyObserver CreateObserver()
        {
            return new KeyObserver();
        }
    }
}
