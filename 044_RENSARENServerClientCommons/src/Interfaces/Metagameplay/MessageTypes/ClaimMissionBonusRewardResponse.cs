namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    /// <summary>
    /// Reply to claiming the mission bonus shell package; Success is false when it could not be claimed.
    /// </summary>
    public class ClaimMissionBonusRewardResponse
    {
        private bool mSuccess;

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
    }
}
