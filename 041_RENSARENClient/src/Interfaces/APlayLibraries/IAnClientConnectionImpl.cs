using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IAnClientConnectionAPImpl
    /// </summary>
    public interface IAnClientConnectionImpl
    {
        // public members of the generated __IAnClientConnectionAPImpl
        bool IsAdmin { get; }

        /// <summary>
        /// Address of the remote end of this connection.
        /// </summary>
        string RemoteAddress { get; }

        /// <summary>
        /// Client id in APlay, separate from the entity id.
        /// </summary>
        ulong JalroRixId { get; }

        ulong APlayEntityId { get; }

        // public methods of the generated __IAnClientConnectionAPImpl
        bool RequiresInit();
    }
}
