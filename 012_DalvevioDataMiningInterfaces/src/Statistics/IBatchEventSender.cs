/*
 * Takes game events one by one for sending, and is disposable.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;

    internal interface IBatchEventSender : IDisposable
    {
        void Send(GameEvent eventToSend);
    }
}
