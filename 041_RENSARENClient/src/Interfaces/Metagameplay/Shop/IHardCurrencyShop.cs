namespace RENSAREN.Client.Interfaces.Metagameplay.Shop
{
    /// <summary>
    /// Handling the UI Content change when clicking the heart icon in the top center of metagameplay ui
    /// </summary>
    public interface IHardCurrencyShop
    {
        /// <summary>
        /// The UI factory is passed on every call rather than stored, so each opening builds its
        /// interface from the factory it is given.
        /// </summary>
        void OpenHardCurrencyShop(IBuyFlowUserInterfaceFactory uiFactory);
    }
}
