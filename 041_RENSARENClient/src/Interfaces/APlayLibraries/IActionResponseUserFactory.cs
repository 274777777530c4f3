/*
 * Creates action responses typed as the IActionResponseImpl facade.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IActionResponseUserFactory
    {
        IActionResponseImpl CreateActionResponse();
    }
}
