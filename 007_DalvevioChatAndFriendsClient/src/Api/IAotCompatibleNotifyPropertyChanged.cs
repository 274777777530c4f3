/*
 * Lets callers register a handler that gets the changed object and a property name, returning a
 * disposable subscription.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public interface IAotCompatibleNotifyPropertyChanged<T>
    {
        [UsedImplicitly("By WPF clients")]
        IDisposable SubscribeForPropertyChanged(Action<T, string> handler);
    }
}
