/*
 * Claims one achievement and reports completion through a promise that carries no value.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.Metagameplay.Progression
{
    public interface IClientAchievementClaimHandler
    {
        IPromise<Nothing> ClaimAchievement(IAchievement achievement);
    }
}
