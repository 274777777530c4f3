/*
 * Selects the ship for the loadout by a single ulong id, with no replace flag or old id.
 */
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SetShipLoadoutMessage
    {
        private ulong mShipId;

        public ulong ShipId
        {
            get
            {
                return mShipId;
            }
            set
            {
                mShipId = value;
            }
        }
    }
}
