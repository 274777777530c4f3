/*
 * Carries one long value, Ticks, for the last rotation; this type stores it as given and fixes no
 * unit.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class UpdateLastRotationTicksMessage
    {
        private long mTicks;

        public long Ticks
        {
            get
            {
                return mTicks;
            }
            set
            {
                mTicks = value;
            }
        }
    }
}
