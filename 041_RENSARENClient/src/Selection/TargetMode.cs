/*
 * Mode stored in ITargets.CurrentTargetMode; by declaration order Active is 0 and SelectedItem is
 * 1.
 */
namespace RENSAREN.Client.Selection
{
	public enum TargetMode
	{
		Active,
		SelectedItem
	}
}
