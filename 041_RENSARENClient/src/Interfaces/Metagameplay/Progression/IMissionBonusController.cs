/*
 * Exposes the points a mission bonus needs and its soft currency reward, and claims that reward
 * through a promise without a value.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.Client.Interfaces.Metagameplay.Progression
{
    public interface IMissionBonusController
    {
        int AmountOfPointsNeeded { get; }
        ISoftCurrencyReward SoftCurrencyReward { get; }
        IPromise<Nothing> ClaimMissionBonusReward();
    }
}
