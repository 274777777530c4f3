/*
 * Fetches external login parameters asynchronously, delivered through a promise.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.AccountSystem
{
    public interface ISingleSignOnProxy
    {
        IPromise<ExternalLoginParameters> GetExternalLoginParameters();
    }
}
