/*
 * Declares a single asynchronous connect operation whose promise yields a connect result.
 */
using Dalvevio.ChatAndFriends.Client.Api.Connectivity;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
    internal interface IConnector
    {
        IPromise<ConnectResult> Connect();
    }
}
