/*
 * Grants a fixed number of mission bonus points taken from configured reward data.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionBonusPointRewardCalculation : IAccountMetaDataRewardCalculation {
    private readonly MissionBonusPointsRewardData mMissionBonusPointsRewardData;

    public MissionBonusPointRewardCalculation(MissionBonusPointsRewardData missionBonusPointsRewardData) {
      mMissionBonusPointsRewardData = missionBonusPointsRewardData;
    }

    /// <summary>
    /// Ignores both players and their data. Every call returns the same configured value, and the
    /// reward's group identifier and statistics messages stay unset.
    /// </summary>
    public IAccountMetaDataReward Calculate(
      ulong playerId, IAccountMetagameplayData accountMetagameplayData, ulong opponentId, IAccountMetagameplayData opponentMetagameplayData) {
      return new MissionBonusPointsReward {
        MissionBonusPoints = mMissionBonusPointsRewardData.MissionBonusPointsValue
      };
    }
  }
}
