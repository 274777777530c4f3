/*
 * Exposes one soft-currency reward, typed by the shared server-client mission-end interfaces.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.Client.Interfaces.ViewModels.CombatUi
{
	public interface IMissionBonusRewardViewModel
	{
		ISoftCurrencyReward SoftCurrencyReward { get; }
	}
}
