/*
 * Lists the ways a mission can end: victory, defeat or abort.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay
{
	public enum MissionOutcome
	{
		Victory,
		Defeat,
		Abort
	}
}
