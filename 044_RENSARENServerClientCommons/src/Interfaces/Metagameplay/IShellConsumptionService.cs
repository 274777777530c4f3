namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Determines how shells are restocked.
    /// </summary>
    public interface IShellConsumptionService
    {
        #region methods
        /// <summary>
        /// Refills the player with shells.
        /// </summary>
        void Refill();
        #endregion
    }
}
