namespace RENSAREN.UnityCommons.Interfaces.Visualization.Utilities
{
    /// <summary>
    /// Styles of floating text. <b>Note</b>: The order of the styles must match 
    /// the order in which the effects were placed in the inspector!
    /// </summary>
    public enum FloatingTextStyle
    {
        /// <summary>
        /// Tutorial text
        /// </summary>
        Tutorial = 0,

        /// <summary>
        /// Health is restored
        /// </summary>
        Heal = 1,

        /// <summary>
        /// Health is lost
        /// </summary>
        Damage = 2,

        /// <summary>
        /// Aether is restored
        /// </summary>
        AetherGain = 3,

        /// <summary>
        /// Aether decreased
        /// </summary>
        AetherLoss = 4,

        /// <summary>
        /// Extra Hatred
        /// </summary>
        Hatred = 5,

        /// <summary>
        /// Happens when the agent is killed
        /// </summary>
        Squash = 6,

        /// <summary>
        /// Collision and Backup keep the inspector order rule above; their effects must sit in
        /// slots seven and eight.
        /// </summary>
        Collision = 7,

        Backup = 8,
    }
}
