/*
 * Declares a factory that builds a session context from a session hash Guid.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;

namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
    internal interface ISessionContextFactory
    {
        SessionContext Create(Guid sessionHash);
    }
}
