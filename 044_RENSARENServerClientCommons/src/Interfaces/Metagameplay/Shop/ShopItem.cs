namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop
{
    /// <summary>
    /// Soft and hard currency each keep a discount, a current price and an original price. The
    /// dismissal offer has only a hard currency discount and price, plus its own badge and badge
    /// text.
    /// </summary>
    public class ShopItem
    {
        public ShopItem()
        {
            // Default the order to the maximum, so if nothing is set sorted list will not change.
            Order = int.MaxValue;
        }

        public string Identifier { get; set; }

        public float SoftCurrencyDiscount { get; set; }
        public long SoftCurrencyPrice { get; set; }
        public long SoftCurrencyOriginalPrice { get; set; }

        public float HardCurrencyDiscount { get; set; }
        public long HardCurrencyPrice { get; set; }
        public long HardCurrencyOriginalPrice { get; set; }
        public string Badge { get; set; }
        public string DismissalBadge { get; set; }
        public string BadgeText { get; set; }
        public string DismissalBadgeText { get; set; }

        /// <summary>
        /// Left unset, this stays at int.MaxValue from the constructor, not zero.
        /// </summary>
        public int Order { get; set; }

        public AchievementData RequiredAchievement { get; set; }

        /// <summary>
        /// The discount when using the dismissal offer.
        /// </summary>
        public float DismissalHardCurrencyDiscount { get; set; }

        /// <summary>
        /// The hard currency price when using the dismissal offer.
        /// </summary>
        public long DismissalHardCurrencyPrice { get; set; }
    }
}
