/*
 * Grants a fixed amount of experience. Calculate ignores both players and their account data and
 * returns the ExperiencePointsValue from the reward data given at construction.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class ExperienceCalculation : IAccountMetaDataRewardCalculation
  {
    private readonly ExperienceRewardData mExperienceRewardData;

    public ExperienceCalculation(ExperienceRewardData experienceRewardData) {
      this.mExperienceRewardData = experienceRewardData;
    }

    public IAccountMetaDataReward Calculate(
      ulong playerId,
      IAccountMetagameplayData accountMetagameplayData,
      ulong opponentId,
      IAccountMetagameplayData opponentMetagameplayData) {
      // No group identifier or statistics messages are set, so both stay null on the returned
      // reward.
      return new ExperienceReward() {
        ExperiencePointsReward = this.mExperienceRewardData.ExperiencePointsValue
      };
    }
  }
}
