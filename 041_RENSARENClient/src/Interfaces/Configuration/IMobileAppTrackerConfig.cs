/*
 * Holds the settable advertiser id and conversation key strings for app tracking.
 */
namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IMobileAppTrackerConfig
    {
        string AdvertiserId { get; set; }
        string ConversationKey { get; set; }
    }
}
