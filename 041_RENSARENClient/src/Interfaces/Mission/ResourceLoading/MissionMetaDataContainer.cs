/*
 * Mutable holder carrying one master image remote lookup utility, set and read through
 * MasterImageLookup.
 */
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;

namespace RENSAREN.Client.Interfaces.Mission.ResourceLoading
{
    public class MissionMetaDataContainer
    {
        public IMasterImageRemoteLookupUtility MasterImageLookup { get; set; }
    }
}
