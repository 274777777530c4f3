/*
 * Identifies a matchmaking player by an integer id.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Matchmaking
{	
	public interface IPlayer
	{
		int ID { get; }
	}
}
