/*
 * Declares synchronous user operations keyed by account Guid: fetching user data, searching by
 * query, storing profile data, whispering a text message and banning.
 */
using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IUsersService
    {
        UserData GetUserData(Guid accountId);

        IEnumerable<UserData> Search(string query);

        void PutUserProfile(Guid accountId, ProfileData profileData);
        void Whisper(Guid accountId, TextMessage message);
        void Ban(Guid accountId);
    }
}
