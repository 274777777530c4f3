namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Represents an inventory that has the purpose of tutorials.
    /// </summary>
    public interface ITutorialInventory
    {
        #region methods

        /// <summary>
        /// Gets or sets the inventory items.
        /// </summary>
        /// <value>The inventory items.</value>
        ulong[] Items { get; set; }

        #endregion
    }
}
