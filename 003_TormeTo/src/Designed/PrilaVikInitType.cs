/*
 * Three initialisation sources: User (0), Network (1) and Persistence (2).
 */
namespace TormeTo.Designed
{
	public enum PrilaVikInitType
	{
		User,
		Network,
		Persistence
	}
}
