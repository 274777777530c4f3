using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IInventoryResponseForServerAPImpl
    /// </summary>
    public interface IInventoryResponseForServerImpl
    {
        // public members of the generated __IInventoryResponseForServerAPImpl
        ulong APlayEntityId { get; }

        // public methods of the generated __IInventoryResponseForServerAPImpl
        bool RequiresInit();
    }
}
