namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    /// <summary>
    /// Reply to a coupon redemption: on success PackageName names the coupon package granted, else
    /// Message holds the server's return code (e.g. "AccountLimitReached").
    /// </summary>
    public class CouponRequestResponse
    {
        private bool mSuccess;
        private string mMessage;
        private string mPackageName;

        public bool Success
        {
            get
            {
                return mSuccess;
            }
            set
            {
                mSuccess = value;
            }
        }

        public string Message
        {
            get
            {
                return mMessage;
            }
            set
            {
                mMessage = value;
            }
        }

        public string PackageName
        {
            get
            {
                return mPackageName;
            }
            set
            {
                mPackageName = value;
            }
        }
    }
}
