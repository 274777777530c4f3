/*
 * Sealed settable data for one chat line: sender avatar and name, text, and whether it is one's
 * own.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
    public sealed class ChatMessage
    {
        public string AvatarImage { get; set; }
        public string DisplayName { get; set; }
        public string Text { get; set; }
        public bool IsOwnMessage { get; set; }
    }
}
