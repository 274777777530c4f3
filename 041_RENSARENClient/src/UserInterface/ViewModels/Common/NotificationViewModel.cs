/*
 * Holds one notification's source player, text id and type. The setters are private, so the values
 * are fixed at construction, and disposing the notification disposes its source player.
 */
using System;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class NotificationViewModel : INotificationViewModel
    {
        [CanBeNull] 
        private IOtherPlayerViewModel mSourcePlayer;

        [NotNull] 
        private string mTextId;

        private NotificationType mType;

        public NotificationViewModel([NotNull] IOtherPlayerViewModel sourcePlayer, [NotNull] string textId, NotificationType type)
        {
            Type = type;
            TextId = textId;
            SourcePlayer = sourcePlayer;
        }

        /// <summary>
        /// Marked as possibly null even though the constructor expects a value, so readers and
        /// Dispose check for null before using it.
        /// </summary>
        [CanBeNull]
        public IOtherPlayerViewModel SourcePlayer
        {
            get { return mSourcePlayer; }
            private set { mSourcePlayer = value; }
        }

        [NotNull]
        public string TextId
        {
            get { return mTextId; }
            private set { mTextId = value; }
        }

        public NotificationType Type
        {
            get { return mType; }
            private set { mType = value; }
        }

        public void Dispose()
        {
            // Disposing the notification also disposes the player view model it was given.
            if (SourcePlayer != null)
                SourcePlayer.Dispose();
        }
    }
}
