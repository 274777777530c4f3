/*
 * Requests aether shells from a package named by string, with a flag for paying in soft currency,
 * the same id-and-flag shape as BuyMasterImageMessage.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestAetherShellsFromPackageMessage
    {
        private string mPackageName;
        /// <summary>
        /// False unless set.
        /// </summary>
        private bool mUseSoftCurrency;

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

        public bool UseSoftCurrency
        {
            get
            {
                return mUseSoftCurrency;
            }
            set
            {
                mUseSoftCurrency = value;
            }
        }
    }
}
