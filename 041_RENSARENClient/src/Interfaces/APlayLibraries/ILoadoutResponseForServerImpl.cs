using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __ILoadoutResponseForServerAPImpl
    /// </summary>
    public interface ILoadoutResponseForServerImpl
    {
        // public members of the generated __ILoadoutResponseForServerAPImpl
        ulong APlayEntityId { get; }

        // public methods of the generated __ILoadoutResponseForServerAPImpl
        bool RequiresInit();
    }
}
