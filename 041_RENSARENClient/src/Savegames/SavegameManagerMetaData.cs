/*
 * Holds a next-campaign index that starts at 1 when newly created.
 */
namespace RENSAREN.Client.Savegames
{
    public class SavegameManagerMetaData
    {
        public int NextCampaignIndex { get; set; } = 1;
    }
}
