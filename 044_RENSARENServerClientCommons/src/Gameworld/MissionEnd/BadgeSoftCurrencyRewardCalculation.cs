/*
 * Turns the badge a player earns in one group into a soft currency reward. When the reward data
 * enables badges, the Sc amount of the provider's badge for this instance's group is scaled by
 * BadgeRewardModifier. The result is tagged with the same group identifier.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class BadgeSoftCurrencyRewardCalculation : IAccountMetaDataRewardCalculation
  {
    private readonly IBadgeRewardProvider mProvider;
    private readonly SoftCurrencyRewardData mSoftCurrencyRewardData;
    private readonly string mGroupIdentifier;

    public BadgeSoftCurrencyRewardCalculation(
      IBadgeRewardProvider provider,
      string groupIdentifier,
      SoftCurrencyRewardData softCurrencyRewardData) {
      this.mGroupIdentifier = groupIdentifier;
      this.mProvider = provider;
      this.mSoftCurrencyRewardData = softCurrencyRewardData;
    }

    public IAccountMetaDataReward Calculate(
      ulong playerId,
      IAccountMetagameplayData own,
      ulong opponentId,
      IAccountMetagameplayData opponentMetagameplayData) {
      int badgeSoftCurrency = 0;
      // With badges disabled the amount stays 0, so the reward is 0 whatever the modifier is.
      if (this.mSoftCurrencyRewardData.UseBadges) {
        MatchRewardBadgeData receivedBadge = this.mProvider.CalculateReceivedBadge(playerId, this.mGroupIdentifier);
        // The group identifier must be one the provider recognises, because for any other group it
        // returns null and there is no Sc to read.
        badgeSoftCurrency += receivedBadge.Sc;
      }

      // If the modifier is fractional, the cast truncates: Sc 15 with a modifier of 1.5 gives 22.
      return new SoftCurrencyReward() { SoftCurrencyRewardValue = 
        (long) (badgeSoftCurrency * this.mSoftCurrencyRewardData.BadgeRewardModifier), GroupIdentifier = this.mGroupIdentifier };
    }
  }
}
