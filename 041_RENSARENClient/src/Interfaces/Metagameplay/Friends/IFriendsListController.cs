/*
 * Contract for a disposable friends list keyed by player Guids. It offers membership queries and
 * add and remove requests that complete as promises with no value, and raises events carrying the
 * affected player's Guid.
 */
using Dalvevio.Core.Compatibility.Promises;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Metagameplay.Friends
{
    public delegate void FriendListEvent( Guid friend );
    public interface IFriendsListController : IDisposable
    {
        event FriendListEvent FriendAdded;
        event FriendListEvent FriendRemoved;
        int AmountOfFriends { get; }
        IEnumerable<Guid> Friends { get; }
        IPromise<Nothing> AddFriend( Guid friend );
        IPromise<Nothing> RemoveFriend( Guid friend );
        bool IsFriend( Guid player );
        event FriendListEvent WasAddedAsFriend;
    }
}
