/*
 * Console models GetHardwareVersion can report, with Default as the first, zero-valued member.
 */
namespace Dalvevio.Platform
{
    public enum HardwareVersion
    {
        Default,
        XboxOne,
        XboxOneS,
        XboxOneX,
        Ps4,
        Ps4Pro
    }
}
