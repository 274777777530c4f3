namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    /// <summary>
    /// Asks the server to change the account's name to Name; it is sent without a response.
    /// </summary>
    public class ChangeNameMessage
    {
        private string mName;

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }
    }
}
