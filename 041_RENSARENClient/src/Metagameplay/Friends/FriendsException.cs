/*
 * Exception for a failed friend add or remove; its message names the operation, the friend's guid
 * and the inner exception's message.
 */
using System;

namespace RENSAREN.Client.Metagameplay.Friends
{
    public class FriendsException : Exception
	{
		public enum Operation
		{
			RemoveFriend,
			AddFriend
		}

		public FriendsException(Guid friend, Operation operation, Exception inner)
			: base("Error executing " + operation + " for " + friend + ": " + inner.Message, inner)
		{
		}
	}
}
