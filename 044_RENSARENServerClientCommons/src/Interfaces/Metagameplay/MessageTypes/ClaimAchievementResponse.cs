namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    /// <summary>
    /// Reply to an achievement claim; Message tells why a claim was refused. A claimed daily quest
    /// brings its slot's new state in DailyQuestControllerResponse.
    /// </summary>
    public class ClaimAchievementResponse
    {
        private bool mSuccess;
        private string mMessage;
        private DailyQuestResponse mDailyQuestControllerResponse;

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

        public DailyQuestResponse DailyQuestControllerResponse
        {
            get
            {
                return mDailyQuestControllerResponse;
            }
            set
            {
                mDailyQuestControllerResponse = value;
            }
        }
    }
}
