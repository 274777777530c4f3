/*
 * Observable channel participant Guids plus join and leave events, each carrying a participant
 * Guid.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IChatChannelParticipantsEvents
	{
		IObservableCollection<Guid> Participants { get; }

		event Action<Guid> OnParticipantJoined;

		event Action<Guid> OnParticipantLeft;
	}
}
