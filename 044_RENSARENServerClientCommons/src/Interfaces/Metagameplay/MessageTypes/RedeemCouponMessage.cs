/*
 * Carries a coupon code string together with a Guid key for the coupon service, the two values a
 * redemption request holds.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RedeemCouponMessage
    {
        /// <summary>
        /// Stays null until assigned, and the setter stores the string exactly as given.
        /// </summary>
        private string mCouponCode;
        private Guid mCouponServiceAppKey;

        public string CouponCode
        {
            get
            {
                return mCouponCode;
            }
            set
            {
                mCouponCode = value;
            }
        }

        public Guid CouponServiceAppKey
        {
            get
            {
                return mCouponServiceAppKey;
            }
            set
            {
                mCouponServiceAppKey = value;
            }
        }
    }
}
