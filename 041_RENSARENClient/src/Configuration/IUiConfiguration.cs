/*
 * Supplies read-only UI styling values: colours for friend, foe, buttons, text and player bars,
 * and alpha levels for mouse enter and leave.
 */
using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Configuration
{
    public interface IUiConfiguration
    {
        Color FriendColor { get; }
        Color FoeColor { get; }
        float MouseEnterAlpha { get; }
        float MouseLeaveAlpha { get; }
        Color ButtonDisabledColor { get; }
        Color ButtonYesColor { get; }
        Color ButtonNoColor { get; }
        Color TextEnabledColor { get; }
        Color TextDisabledColor { get; }
        Color PlayerBarGrey { get; }
    }
}
