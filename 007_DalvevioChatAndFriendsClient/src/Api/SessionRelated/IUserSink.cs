/*
 * Declares a sink that receives replacement user data through a single Update call.
 */
using Dalvevio.ChatAndFriends.Interfaces.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Api.SessionRelated
{
    internal interface IUserSink
    {
        void Update(UserData newUserData);
    }
}
