using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression {
    public interface IFactionTrophyOverviewViewModel {
        /// <summary>
        /// Redeeming of the trophy has to happen in this level, because it has to be synchronized with the server
        /// All the other stuff like closing/opening the overview is done on other levels
        /// In case of failure you will get an error notification anyway.
        /// </summary>
        IPromise<Nothing> ClaimAchievement(ulong serviceID);
    }
}
