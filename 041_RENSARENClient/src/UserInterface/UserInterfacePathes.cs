namespace RENSAREN.Client.UserInterface
{
    /// <summary>
    /// Defines path to sprites/textures
    /// </summary>
    public class UserInterfacePathes
    {
        #region Generals

        /// <summary>
        /// Resource path without a file extension.
        /// </summary>
        public const string REWARD_SOFT_CURRENCY = "GUI/Textures/General/reward_soft_currency";

        #endregion //Generals
    }
}
