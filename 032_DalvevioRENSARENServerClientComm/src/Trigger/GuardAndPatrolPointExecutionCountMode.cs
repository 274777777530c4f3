/*
 * Says whether patrol point activities repeat or run once.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public enum GuardAndPatrolPointExecutionCountMode
	{
		Repeated,
		Once
	}
}
