/*
 * Says whether one or all patrol point activities run, in order or at random.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
	public enum GuardAndPatrolPointActivityExecutionMode
	{
		SingleOrdered,
		SingleRandom,
		AllOrdered,
		AllRandom
	}
}
