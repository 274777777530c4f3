/*
 * Reward carrying an int hard-currency amount and a reason.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IHardCurrencyReward: IAccountMetaDataReward
	{
		int HardCurrencyRewardValue { get; }
		string Reason { get; }
	}
}
