namespace RENSAREN.Client.Interfaces.Configuration
{
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

    /// <summary>
    /// Defines the Button state colors
    /// </summary>
    public class UIButtonConfig
    {
        /// <summary>
        /// Property for normal color
        /// </summary>
        private Color normal;

        /// <summary>
        /// Property for hover color
        /// </summary>
        private Color hover;

        /// <summary>
        /// Property for pressed color
        /// </summary>
        private Color pressed;

        /// <summary>
        /// Property for disabled color
        /// </summary>
        private Color disabled;

        /// <summary>
        /// Property for the icon that is drawn
        /// </summary>
        private string icon;

        /// <summary>
        /// Gets or sets the Normal color
        /// </summary>
        public Color Normal
        {
            get
            {
                return this.normal;
            }

            // Each state color is stored on its own. Nothing here derives Hover, Pressed or
            // Disabled from Normal, so every state must be set separately.
            set
            {
                this.normal = value;
            }
        }

        /// <summary>
        /// Gets or sets the Hover color
        /// </summary>
        public Color Hover
        {
            get
            {
                return this.hover;
            }

            set
            {
                this.hover = value;
            }
        }

        /// <summary>
        /// Gets or sets the Pressed color
        /// </summary>
        public Color Pressed
        {
            get
            {
                return this.pressed;
            }

            set
            {
                this.pressed = value;
            }
        }

        /// <summary>
        /// Gets or sets the Disabled color
        /// </summary>
        public Color Disabled
        {
            get
            {
                return this.disabled;
            }

            set
            {
                this.disabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the icon that is drawn
        /// </summary>
        public string Icon
        {
            get
            {
                return this.icon;
            }

            // The icon name is kept as given, including null or empty. Nothing here checks that it
            // refers to an existing icon.
            set
            {
                this.icon = value;
            }
        }
    }
}
