/*
 * Records a tutorial save point by the long id of the trigger reached; the setter accepts any long
 * without checks.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class UpdateTutorialSavePointMessage
    {
        private long mTriggerId;

        public long TriggerId
        {
            get
            {
                return mTriggerId;
            }
            set
            {
                mTriggerId = value;
            }
        }
    }
}
