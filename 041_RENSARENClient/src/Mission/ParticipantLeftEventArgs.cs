/*
 * Event data holding the account id of a participant who left, set at construction.
 */
using System;
using Dalvevio.Events;

namespace RENSAREN.Client.Mission
{
	public class ParticipantLeftEventArgs : EventArgs
	{
		public Guid AccountId { get; private set; }

		public ParticipantLeftEventArgs(Guid accountId)
		{
			AccountId = accountId;
		}
	}
}
