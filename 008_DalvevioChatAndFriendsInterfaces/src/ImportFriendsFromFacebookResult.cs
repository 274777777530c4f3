/*
 * Result of importing friends from Facebook, holding a code of Ok or Error. Ok is value 0, so a
 * new result reports Ok until Code is set.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum ImportFriendsFromFacebookCode
    {
        Ok,
        Error
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public class ImportFriendsFromFacebookResult
    {
        public ImportFriendsFromFacebookCode Code { get; set; }
    }
}
