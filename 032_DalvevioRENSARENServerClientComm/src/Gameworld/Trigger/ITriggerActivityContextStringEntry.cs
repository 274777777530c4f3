/*
 * Exposes one named string of an activity context by its id.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public interface ITriggerActivityContextStringEntry
	{
		string Id { get; }
		string Value { get; }
	}
}
