namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// The entity declares no events, so the interface has no members.
    /// </summary>
    public interface IInventoryResponseForServerEvents
    {
    }
}
