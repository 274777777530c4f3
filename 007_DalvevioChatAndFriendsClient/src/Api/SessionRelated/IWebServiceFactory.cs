/*
 * Declares a factory that produces the web services object for a given session context.
 */
using Dalvevio.ChatAndFriends.Client.Services.Implementations;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated
{
    internal interface IWebServiceFactory
    {
        WebServices Create(SessionContext sessionContext);
    }
}
