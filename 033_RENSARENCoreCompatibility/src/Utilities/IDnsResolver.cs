/*
 * Maps a string combining a host or address with a port to a resolved string.
 */
namespace RENSAREN.Core.Compatibility.Utilities
{
    public interface IDnsResolver
    {
        string Resolve(string hostNameOrAddressPortCombination);
    }
}
