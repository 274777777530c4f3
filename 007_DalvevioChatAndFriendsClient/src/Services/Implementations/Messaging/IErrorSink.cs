/*
 * Declares a sink that receives exceptions through a single publish call.
 */
using System;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    internal interface IErrorSink
    {
        void PublishError(Exception exception);
    }
}
