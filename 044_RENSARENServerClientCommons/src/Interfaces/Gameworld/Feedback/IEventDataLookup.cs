/*
 * Base lookup exposing the server identifier that both statistic lookups inherit.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface IEventDataLookup
	{
		string ServerIdentifier { get; }
	}
}
