/*
 * Holds the soft-currency reward that it is given and exposes it to the combat UI.
 */
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    
    public class MissionBonusRewardViewModel : IMissionBonusRewardViewModel
    {
        public MissionBonusRewardViewModel(ISoftCurrencyReward softCurrencyReward)
        {
            this.SoftCurrencyReward = softCurrencyReward;
        }

        /// <summary>
        /// The setter is private, so the reward can only be set by the constructor.
        /// </summary>
        public ISoftCurrencyReward SoftCurrencyReward { get; private set; }
    }
}
