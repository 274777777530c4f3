namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression
{
    /// <summary>
    /// Represents a service to handle coupon rewards when the customer has acquired enough to progress his account.
    /// </summary>
    public interface ICouponRewardProcessor
    {
        /// <summary>
        /// Takes a package name, not an id.
        /// </summary>
        void ProcessCoupon(string packageName);
    }
}
