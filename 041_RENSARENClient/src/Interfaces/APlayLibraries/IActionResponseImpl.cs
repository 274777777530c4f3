using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IActionResponseAPImpl
    /// </summary>
    public interface IActionResponseImpl
    {
        // public members of the generated __IActionResponseAPImpl
        ulong APlayEntityId { get; }

        // public methods of the generated __IActionResponseAPImpl
        bool RequiresInit();
    }
}
