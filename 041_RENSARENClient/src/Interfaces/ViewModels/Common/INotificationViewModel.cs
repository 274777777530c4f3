/*
 * Disposable notification carrying its source player, a text identifier and a NotificationType of
 * Friend or Challenge.
 */
using System;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public interface INotificationViewModel : IDisposable
	{
		IOtherPlayerViewModel SourcePlayer { get; }
		string TextId { get; }
		NotificationType Type { get; }
	}
}
