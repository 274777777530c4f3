using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IInventoryResponseForServerSkeleton : IInventoryResponseForServerImpl, __IInventoryResponseForServerAPEvents
    {
        // public members of the generated __IInventoryResponseForServerAPEvents
        void setInventoryResponseForServerObject(__IInventoryResponseForServerAPImpl impl);
    }
}
