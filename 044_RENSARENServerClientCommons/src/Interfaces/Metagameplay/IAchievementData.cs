/*
 * Declares read-only achievement data: id, service id, reward, faction and an auto-claim flag.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    using VisualGameworld;

    public interface IAchievementData
    {
        #region properties
        ulong Id { get; }

        ProgressionRewardData Reward { get; }

        long ServiceId { get; }

        bool AutoClaim { get; }

        FactionPresentationData Faction { get; }
        #endregion
    }
}
