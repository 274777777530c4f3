/*
 * Reward granting an aether shell by id, with a settable reason.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IAetherShellReward: IAccountMetaDataReward
	{
		ulong AetherShellId { get; set; }
		string Reason { get; set; }
	}
}
