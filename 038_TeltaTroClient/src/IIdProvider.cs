/*
 * Supplies integer ids; the client tags each outgoing request with one.
 */
namespace TeltaTro.Client
{
    public interface IIdProvider
    {
        int GetId();
    }
}
