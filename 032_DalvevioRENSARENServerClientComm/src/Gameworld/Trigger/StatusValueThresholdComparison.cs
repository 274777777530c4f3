/*
 * Lists the ways a status value is compared with a threshold.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	public enum StatusValueThresholdComparison
	{
		GreaterOrEqual,
		Equal,
		LesserOrEqual,
		Greater,
		Lesser,
		/// <summary>
		/// ModuloIsZero tests divisibility rather than order, unlike the other members.
		/// </summary>
		ModuloIsZero
	}
}
