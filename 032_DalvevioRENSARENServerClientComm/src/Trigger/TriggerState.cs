/*
 * Lists the trigger states: active, spent or to be removed.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public enum TriggerState
	{
		Active,
		Spent,
		ToBeRemoved
	}
}
