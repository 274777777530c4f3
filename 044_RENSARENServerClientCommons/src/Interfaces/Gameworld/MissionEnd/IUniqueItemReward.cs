/*
 * Reward granting one item, identified by a settable ulong id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IUniqueItemReward: IAccountMetaDataReward
	{
		ulong ItemId { get; set; }
	}
}
