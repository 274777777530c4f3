/*
 * Kinds of group data change; numbering starts at 1, so 0 matches no member.
 */
namespace Dalvevio.ChatAndFriends.Interfaces.DTOs {
    public enum GroupDataChangedAction {
        Added = 1,
        Deleted = 2,
        Changed = 3
    }
}
