/*
 * Reward carrying a soft-currency amount, stored as a long unlike the int hard-currency reward.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface ISoftCurrencyReward: IAccountMetaDataReward
	{
		long SoftCurrencyRewardValue { get; }
	}
}
