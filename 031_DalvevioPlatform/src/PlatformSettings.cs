/*
 * Plain per-platform options; every field is false or 0 until it is set.
 */
namespace Dalvevio.Platform
{
    public class PlatformSettings
    {
        public bool UseCustomSavegameUi;
        public bool CanSwitchUser;
        public bool AutoAssignJoysticks;
        public int MaxSavegames;
        public bool SaveSettingPerUser;
    }
}
