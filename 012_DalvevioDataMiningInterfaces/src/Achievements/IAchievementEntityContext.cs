/*
 * Declares predicate-filtered achievement subscriptions, each returning an IDisposable handle,
 * plus a refresh call.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;

    internal interface IAchievementEntityContext
    {
        IDisposable SubscribeToAchievement(Func<Achievement, bool> predicate, Action<Achievement> callback);

        void Refresh();
    }
}
