/*
 * Inner cause used when AddFriend rejects because the friend limit is reached.
 */
using System;

namespace RENSAREN.Client.Metagameplay.Friends
{
	public class MaxFriendsReachedException : Exception
	{
		public MaxFriendsReachedException()
			: base("Max amount of friends reached")
		{}
	}
}
