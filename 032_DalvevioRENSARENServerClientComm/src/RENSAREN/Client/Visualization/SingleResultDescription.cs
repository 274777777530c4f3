/*
 * Names the outcome categories one line-of-sight visualization result can report.
 */
namespace RENSAREN.Client.Visualization
{
	public enum SingleResultDescription
	{
		Ok,
		Broken,
		Concealed,
		OutOfRange,
		SquadSight,
		SquadSightNotSpotted
	}
}
