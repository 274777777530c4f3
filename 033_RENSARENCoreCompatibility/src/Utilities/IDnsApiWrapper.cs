/*
 * Exposes a host-entry lookup shaped like System.Net.Dns.GetHostEntry behind an interface.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    using System.Net;

    public interface IDnsApiWrapper
    {
        IPHostEntry GetHostEntry(string hostNameOrAddress);
    }
}
