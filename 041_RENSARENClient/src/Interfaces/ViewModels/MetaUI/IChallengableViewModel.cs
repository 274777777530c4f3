/*
 * Chat-channel-backed challenge model offering a random selection of identity Guids and an event
 * carrying the Guid of a departing player.
 */
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IChallengableViewModel
	{
		IChatChannelViewModel Channel { get; }
		IEnumerable<Guid> GetRandomSelection();

		event Action<Guid> OnPlayerLeftChannel;
	}
}
