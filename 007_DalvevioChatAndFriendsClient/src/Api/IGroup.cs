/*
 * Client-side handle on a chat group. It exposes the group's description and its channel, and
 * membership operations (invite, leave, kick) that return promised result codes. It also holds a
 * key/value data store with added, changed and deleted events, and can broadcast arbitrary data to
 * members, who are notified through an event.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    public interface IGroup : IDisposable
    {
        IGroupDescription GroupDescription { get; }
        IChannel Channel { get; }
        IPromise<InviteResultCode> Invite([NotNull]IUser user);
        IPromise<LeaveGroupResultCode> Leave([NotNull]string reason);
        IPromise<LeaveGroupResultCode> Kick([NotNull]string reason, [NotNull] IUser member);

        event EventHandler<Implementations.MemberJoinedEventArgs> MemberJoined;
        event EventHandler<Implementations.MemberLeftEventArgs> MemberLeft;
        event EventHandler<Implementations.GroupMemberKickedEventArgs> MemberKicked;

        IPromise<Dictionary<string, object>> GetData();
        IPromise<Nothing> SetData(string key, object value);
        IPromise<Nothing> DeleteData(string key);
        event EventHandler<Implementations.GroupDataAddedEventArgs> OnDataAdded;
        event EventHandler<Implementations.GroupDataChangedEventArgs> OnDataChanged;
        event EventHandler<Implementations.GroupDataDeletedEventArgs> OnDataDeleted;

        IPromise<Nothing> Broadcast(Object data);
        event EventHandler<Implementations.BroadcastReceivedEventArgs> OnBroadcastReceived;

        /// <summary>
        /// Reports whether the group has been disposed; Session disposes a cached group when the
        /// local user is kicked from it.
        /// </summary>
        Boolean WasDisposed { get; }
    }
}
