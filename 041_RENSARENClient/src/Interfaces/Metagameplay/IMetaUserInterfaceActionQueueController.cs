/*
 * Queues UI actions, manual or automatic, and advances them through Start and Next.
 */
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaUserInterfaceActionQueueController
    {
        void QueueAction(Action action);
        void QueueAutomaticAction(Action action);
        void Next();
        void Start();
    }
}
