using RENSAREN.Core.Compatibility;

namespace RENSAREN.Client.Configuration
{
    /// <summary>
    /// HUD heights and colors consumed through IUiConfiguration.
    /// </summary>
    public class UiConfiguration : IUiConfiguration
    {
        /// <summary>
        /// Height of the HUD
        /// </summary>
        public int ManualHeight { get; set; }

        /// <summary>
        /// Minimum height of the HUD
        /// </summary>
        public int MinHeight { get; set; }

        /// <summary>
        /// Maximum height of the HUD
        /// </summary>
        public int MaxHeight { get; set; }

        /// <summary>
        /// Color for friend objects
        /// </summary>
        public Color FriendColor { get; set; }

        /// <summary>
        /// Color for foe objects
        /// </summary>
        public Color FoeColor { get; set; }

        #region ButtonColors
        /// <summary>
        /// Alpha applied on hover enter and leave, a float value.
        /// </summary>
        public float MouseEnterAlpha { get; set; }
        public float MouseLeaveAlpha { get; set; }

        /// <summary>
        /// Button background colors for disabled, confirm and cancel states.
        /// </summary>
        public Color ButtonDisabledColor { get; set; }
        public Color ButtonYesColor { get; set; }
        public Color ButtonNoColor { get; set; }

        public Color TextEnabledColor { get; set; }
        public Color TextDisabledColor { get; set; }

        /// <summary>
        /// Color for player bar
        /// </summary>
        public Color PlayerBarGrey { get; set; }

        #endregion
    }
}
