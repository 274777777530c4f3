/*
 * Exposes one named number of an activity context as both int and float.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public interface ITriggerActivityContextNumberEntry
	{
		string Id { get; }
		int IntValue { get; }
		float FloatValue { get; }
	}
}
