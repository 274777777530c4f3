using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IActionResponseSkeleton : IActionResponseImpl, __IActionResponseAPEvents
    {
        // public members of the generated __IActionResponseAPEvents
        void setActionResponseObject(__IActionResponseAPImpl impl);
    }
}
