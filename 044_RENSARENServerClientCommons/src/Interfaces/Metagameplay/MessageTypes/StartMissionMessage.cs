
/*
 * Wraps a MissionSpecification whose loadout, player list and map describe the mission; the
 * reference is null until set.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class StartMissionMessage
    {
        private MissionSpecification mSpecification;

        public MissionSpecification Specification
        {
            get
            {
                return mSpecification;
            }

            set
            {
                mSpecification = value;
            }
        }
    }
}
