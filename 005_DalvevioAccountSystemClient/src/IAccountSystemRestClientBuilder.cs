/*
 * Declares a factory that produces an asynchronous typed REST client.
 */
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.AccountSystem.Client
{
    internal interface IAccountSystemRestClientBuilder
    {
        IAsyncTypedRestClient Create();
    }
}
